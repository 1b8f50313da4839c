using UnityEngine;

/// <summary>
/// Screen with its own camera: the camera is given to the UIManager so the screen's buttons get touches.
/// </summary>
public class UIScreen : BaseScreen
{
	public Camera mCamera = null;

	#region methods
	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		if (mCamera != null)
		{
			UIManager.instance.AddCamera(mCamera, mCamera.cullingMask, Mathf.Infinity);
		}
	}

	protected virtual void OnDestroy()
	{
		if (mCamera != null && UIManager.instance != null)
		{
			UIManager.instance.RemoveCamera(ref mCamera);
		}
		mCamera = null;
	}

	protected void PlayButtonSfx()
	{
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_clic);
	}
	#endregion
}
