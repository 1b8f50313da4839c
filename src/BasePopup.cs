using UnityEngine;

/// <summary>
/// Base of every popup shown by the PopupManager (Resources "Popups/<POPUP>").
/// HidePopup asks the PopupManager to hide it; the PopupManager ends the hide with StateOutEnter.
/// </summary>
public class BasePopup : MonoBehaviour
{
	[HideInInspector]
	public GameObject m_RefGameObject = null;
	[HideInInspector]
	public Transform m_Transform = null;
	[HideInInspector]
	public int m_Priority = 0;
	[HideInInspector]
	public bool m_OnlyMe = false;
	public float m_DepthPopup = 10.0f;

	private bool m_Hiding = false;

	#region methods
	protected virtual void Awake()
	{
		m_RefGameObject = gameObject;
		m_Transform = transform;
	}

	protected virtual void OnDestroy()
	{
		m_RefGameObject = null;
		m_Transform = null;
	}

	/// <summary>
	/// Info given by PopupManager.ShowGenericPopup; popups that take info override it.
	/// </summary>
	public virtual void SetInfoPopup(PopupManager.SetInfoPopup i_Info)
	{
	}

	public void SetLayerScreen(string i_Layer)
	{
		gameObject.SetLayerRecursively(LayerMask.NameToLayer(i_Layer));
	}

	public void HidePopup()
	{
		if (PopupManager.Instance.m_ListPopup.Contains(this))
		{
			if (!m_Hiding)
			{
				m_Hiding = true;
				PopupManager.Instance.HidePopup(this);
			}
		}
		else
		{
			StateOutEnter();
		}
	}

	/// <summary>
	/// Called once the PopupManager has taken the popup out: the popup goes away.
	/// </summary>
	protected virtual void StateOutEnter()
	{
		Destroy(gameObject);
	}

	protected void PlayButtonSfx()
	{
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_clic);
	}
	#endregion
}
