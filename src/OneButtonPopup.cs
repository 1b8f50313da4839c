using UnityEngine;

/// <summary>
/// Generic popup: title, message and one button that closes it and calls back (PopupManager.SetInfoOneButton).
/// A text given empty keeps the prefab's text.
/// </summary>
public class OneButtonPopup : BasePopup
{
	public SpriteText m_Title = null;
	public SpriteText m_Message = null;
	public SpriteText m_TextButton = null;
	public UIButton m_Button_Ok = null;

	protected Callback m_Callback = null;

	#region methods
	protected override void OnDestroy()
	{
		m_Title = null;
		m_Message = null;
		m_TextButton = null;
		m_Button_Ok = null;
		m_Callback = null;
		base.OnDestroy();
	}

	public override void SetInfoPopup(PopupManager.SetInfoPopup i_Info)
	{
		PopupManager.SetInfoOneButton l_Info = (PopupManager.SetInfoOneButton)i_Info;
		SetText(m_Title, l_Info.s_Title);
		SetText(m_Message, l_Info.s_Message);
		SetText(m_TextButton, l_Info.s_TextBtn1);
		m_Callback = l_Info.s_Callback1;
	}

	protected void SetText(SpriteText i_Field, string i_Text)
	{
		if (!string.IsNullOrEmpty(i_Text))
		{
			i_Field.Text = i_Text;
		}
	}

	/// <summary>
	/// Button event: closes the popup, then calls back.
	/// </summary>
	public void Button_Ok_OnClick()
	{
		PlayButtonSfx();
		Callback l_Callback = m_Callback;
		m_Callback = null;
		HidePopup();
		if (l_Callback != null)
		{
			l_Callback();
		}
	}
	#endregion
}
