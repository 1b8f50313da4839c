using UnityEngine;

/// <summary>
/// Main demo page: a button to each of the three scroll list demo screens.
/// </summary>
public class DemosScreen : UIScreen
{
	public UIButton m_Button_DynamicPool = null;
	public UIButton m_Button_SnapDetect = null;
	public UIButton m_Button_WithDots = null;

	#region methods
	protected override void OnDestroy()
	{
		m_Button_DynamicPool = null;
		m_Button_SnapDetect = null;
		m_Button_WithDots = null;
		base.OnDestroy();
	}

	public void Button_DynamicPool_OnClick()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.DemosScrollDynamicPoolScreen);
	}

	public void Button_SnapDetect_OnClick()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.DemosScrollSnapDetectScreen);
	}

	public void Button_WithDots_OnClick()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.DemosScrollWithDotsScreen);
	}
	#endregion
}
