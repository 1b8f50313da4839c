using UnityEngine;

/// <summary>
/// Avatar selection: one button per avatar; locked avatars are disabled and refused.
/// </summary>
public class AvatarSelectionScreen : UIScreen
{
	public UIButton m_Button_Lion = null;
	public UIButton m_Button_Fox = null;
	public UIButton m_Button_Monkey = null;
	public UIButton m_Button_Porcupine = null;
	public UIButton m_Button_Hawk = null;
	public UIButton m_Button_Back = null;
	public SpriteText m_CurrentAvatar = null;

	#region methods
	protected override void Start()
	{
		base.Start();
		RefreshAvatars();
	}

	protected override void OnDestroy()
	{
		m_Button_Lion = null;
		m_Button_Fox = null;
		m_Button_Monkey = null;
		m_Button_Porcupine = null;
		m_Button_Hawk = null;
		m_Button_Back = null;
		m_CurrentAvatar = null;
		base.OnDestroy();
	}

	private void RefreshAvatars()
	{
		SetAvatarButton(m_Button_Lion, CardManager.Avatar.Lion);
		SetAvatarButton(m_Button_Fox, CardManager.Avatar.Fox);
		SetAvatarButton(m_Button_Monkey, CardManager.Avatar.Monkey);
		SetAvatarButton(m_Button_Porcupine, CardManager.Avatar.Porcupine);
		SetAvatarButton(m_Button_Hawk, CardManager.Avatar.Hawk);
		m_CurrentAvatar.Text = CurrentUserManager.Instance.CurrentAvatar.ToString();
	}

	private void SetAvatarButton(UIButton i_Button, CardManager.Avatar i_Avatar)
	{
		bool l_Available = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.HighestSuccessedLevel, i_Avatar);
		i_Button.SetControlState(l_Available ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
	}

	private void SelectAvatar(CardManager.Avatar i_Avatar)
	{
		PlayButtonSfx();
		if (CurrentUserManager.Instance.SelectAvatar(i_Avatar))
		{
			RefreshAvatars();
		}
	}

	public void Button_Lion_OnClick()
	{
		SelectAvatar(CardManager.Avatar.Lion);
	}

	public void Button_Fox_OnClick()
	{
		SelectAvatar(CardManager.Avatar.Fox);
	}

	public void Button_Monkey_OnClick()
	{
		SelectAvatar(CardManager.Avatar.Monkey);
	}

	public void Button_Porcupine_OnClick()
	{
		SelectAvatar(CardManager.Avatar.Porcupine);
	}

	public void Button_Hawk_OnClick()
	{
		SelectAvatar(CardManager.Avatar.Hawk);
	}

	/// <summary>
	/// Button event: back to the previous screen.
	/// </summary>
	public void Button_Back_OnClick()
	{
		PlayButtonSfx();
		ApplicationManager.Instance.LoadPreviousScreen();
	}
	#endregion
}
