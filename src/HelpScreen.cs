using UnityEngine;
/// <summary>
/// Help screen.
/// </summary>
public class HelpScreen : UIScreen
{
	#region methods
	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
	}
	
	/// <summary>
	/// Adds nothing to the base unlock.
	/// </summary>
	public override void UnlockScreen()
	{
		base.UnlockScreen();
	}

	/// <summary>
	/// Button event.
	/// </summary>
	public void Title_OnClick()
	{
		PlayButtonSfx();
	}


	/// <summary>
	/// Button event.
	/// </summary>
	public void CalvetroLogo_OnClick()
	{
		PlayButtonSfx();
	}

	/// <summary>
	/// Button event.
	/// </summary>
	public void Button_Back_OnClick()
	{
		// Only plays the button sound; this method changes no screen.
		PlayButtonSfx();
	}
	#endregion
}
