using UnityEngine;

/// <summary>
/// Screen over the world map (the map itself is the WorldMap scene, see MapManager).
/// </summary>
public class WorldMapScreen : UIScreen
{
	public UIButton m_Button_Avatar = null;

	#region methods
	protected override void OnDestroy()
	{
		m_Button_Avatar = null;
		base.OnDestroy();
	}

	/// <summary>
	/// Button event: opens the avatar selection screen.
	/// </summary>
	public void Button_Avatar_OnClick()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.AvatarSelectionScreen);
	}
	#endregion
}
