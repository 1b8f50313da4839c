using UnityEngine;


/// <summary>
/// Popup, no ezstatemachine for this Screen.
/// This screen is in Screen/ directory because this screen is in <c>ApplicationConfig</c>
/// </summary>
public class EndLevelPopup : BasePopup
{
	public SpriteText m_Title = null;
	public UIButton m_Button_Retry = null;
	public UIButton m_Button_Quit = null;
	public UIButton m_Button_Next = null;
	#region methods
	protected override void OnDestroy ()
	{
		// The hook runs before the fields are cleared so it can still use them.
		IntegrationOnDestroy();
		
		m_Title = null;
		m_Button_Retry = null;
		m_Button_Quit = null;
		m_Button_Next = null;
		
		base.OnDestroy();
	}
	
	protected override void Awake ()
	{
		// Integration setup runs before base.Awake, so it cannot rely on what the base sets up.
		IntegrationAwake();
		base.Awake();
	}
	protected override void StateOutEnter ()
	{
		IntegrationStateOutEnter();
		base.StateOutEnter ();

		// Leaving through the out state always destroys this popup object; Unity defers the
		// destruction to the end of the frame.
		Destroy(this.gameObject);
	}

	/// <summary>
	/// button event call by SM with MessageTarget comp.
	/// </summary>
	public void Title_OnClick()
	{
		// The hook's result is ignored; a title click never opens a popup.
		IntegrationTitle_OnClick();
		PlayButtonSfx();
	}
	/// <summary>
	/// button event call by SM with MessageTarget comp.
	/// </summary>
	public void Button_Retry_OnClick()
	{
		// EndLevelPopup is shown again only when the hook returns true; the hooks here return
		// false, so the click just plays the sound.
		if(IntegrationButton_Retry_OnClick()) {
			PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.EndLevelPopup);
		}
		PlayButtonSfx();
	}

	/// <summary>
	/// button event call by SM with MessageTarget comp.
	/// </summary>
	public void Button_Quit_OnClick()
	{
		// Same rule as Retry: the popup reappears only on a true result.
		if(IntegrationButton_Quit_OnClick()) {
			PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.EndLevelPopup);
		}
					PlayButtonSfx();
	}

	/// <summary>
	/// button event call by SM with MessageTarget comp.
	/// </summary>
	public void Button_Next_OnClick()
	{
		// Same rule as Retry.
		if(IntegrationButton_Next_OnClick()) {
			PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.EndLevelPopup);
		}
					PlayButtonSfx();
	}
	#endregion

	#region Integration Part

	///Need to be implemented by Integrator
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void IntegrationOnDestroy()
	{}
	
	///Need to be implemented by Integrator
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void IntegrationAwake() {}

	///Need to be implemented by Integrator
	/// <summary>
	/// This method is called just before change state to ststeOT
	/// Implement this method instead of redefining the stateOutEnter
	/// </summary>
	private void IntegrationStateOutEnter() {}

	///Need to be implemented by Integrator
	/// <summary>
	/// This method is called locally on screen, when you click
	/// on an element of the screen, window or popup
	/// </summary>
	/// <returns>
	/// The result is ignored.
	/// </returns>
	private bool IntegrationTitle_OnClick() {return false;}
	
	///Need to be implemented by Integrator
	/// <summary>
	/// This method is called locally on screen, when you click
	/// on an element of the screen, window or popup
	/// </summary>
	/// <returns>
	/// true to display the popup after a click.
	/// false to not display it.
	/// </returns>
	private bool IntegrationButton_Retry_OnClick() {return false;}

	///Need to be implemented by Integrator
	/// <summary>
	/// This method is called locally on screen, when you click
	/// on an element of the screen, window or popup
	/// </summary>
	/// <returns>
	/// true to display the popup after a click.
	/// false to not display it.
	/// </returns>
	private bool IntegrationButton_Quit_OnClick() {return false;}
	
	///Need to be implemented by Integrator
	/// <summary>
	/// This method is called locally on screen, when you click
	/// on an element of the screen, window or popup
	/// </summary>
	/// <returns>
	/// true to display the popup after a click.
	/// false to not display it.
	/// </returns>
	private bool IntegrationButton_Next_OnClick() {return false;}
	#endregion
}
