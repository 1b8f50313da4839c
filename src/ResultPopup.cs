using UnityEngine;

/// <summary>
/// End of level popup: score, stars; Next (win only), Retry, Menu. Shows the UnlockCharacterPopup when an avatar is unlocked.
/// </summary>
public class ResultPopup : BasePopup
{
	// Order of the avatar index given by GameBoardManager.ShowEndPopup
	private static readonly CardManager.Avatar[] s_UnlockOrder = { CardManager.Avatar.Monkey, CardManager.Avatar.Fox, CardManager.Avatar.Lion, CardManager.Avatar.Porcupine, CardManager.Avatar.Hawk };

	public SpriteText m_Title = null;
	public SpriteText m_Score = null;
	public SpriteText m_NewLevel = null;
	public PackedSprite[] m_Stars = null;
	public UIButton m_Button_Next = null;
	public UIButton m_Button_Retry = null;
	public UIButton m_Button_Menu = null;

	private CardManager.Avatar m_UnlockedAvatar;

	#region methods
	protected override void OnDestroy()
	{
		m_Title = null;
		m_Score = null;
		m_NewLevel = null;
		m_Stars = null;
		m_Button_Next = null;
		m_Button_Retry = null;
		m_Button_Menu = null;
		base.OnDestroy();
	}

	public void Init(bool i_Win, bool i_UnlockChars, int i_CharToShow, bool i_HighestLevel)
	{
		m_Title.Text = LocalizationManager.Instance.GetString(i_Win ? "id_Result_Win" : "id_Result_Lose");
		m_Score.Text = ComboManager.Instance.CurrentScore.ToString("N0");
		for (int i = 0; i < m_Stars.Length; i++)
		{
			m_Stars[i].PlayAnim(i < GameBoardManager.Instance.CurrentStars ? "ON" : "OFF");
		}
		m_NewLevel.gameObject.SetActive(i_HighestLevel);
		m_Button_Next.gameObject.SetActive(i_Win);

		if (i_UnlockChars)
		{
			m_UnlockedAvatar = s_UnlockOrder[i_CharToShow];
			PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.UnlockCharacterPopup, OnUnlockPopupShown);
		}
	}

	private void OnUnlockPopupShown(BasePopup i_Popup)
	{
		((UnlockCharacterPopup)i_Popup).Init(m_UnlockedAvatar);
	}

	public void Button_Next_OnClick()
	{
		PlayButtonSfx();
		HidePopup();
		GameBoardManager.Instance.LoadNextLevel();
	}

	public void Button_Retry_OnClick()
	{
		PlayButtonSfx();
		HidePopup();
		GameBoardManager.Instance.RestartLevel();
	}

	public void Button_Menu_OnClick()
	{
		PlayButtonSfx();
		HidePopup();
		GameBoardManager.Instance.ReturnToMenu();
	}
	#endregion
}
