using UnityEngine;

/// <summary>
/// Tutorial help popup (PopupManager.SetInfoHelpPopup): title, two messages, two images, one button that closes it and calls back.
/// </summary>
public class HelpPopup : OneButtonPopup
{
	public SpriteText m_Message2 = null;
	public PackedSprite m_Image = null;
	public PackedSprite m_Image2 = null;

	#region methods
	protected override void OnDestroy()
	{
		m_Message2 = null;
		m_Image = null;
		m_Image2 = null;
		base.OnDestroy();
	}

	public override void SetInfoPopup(PopupManager.SetInfoPopup i_Info)
	{
		PopupManager.SetInfoHelpPopup l_Info = (PopupManager.SetInfoHelpPopup)i_Info;
		SetText(m_Title, Localize(l_Info.s_Title, l_Info.s_Localized));
		SetText(m_Message, Localize(l_Info.s_Message, l_Info.s_Localized));
		SetText(m_Message2, Localize(l_Info.s_Message2, l_Info.s_Localized));
		SetText(m_TextButton, Localize(l_Info.s_TextBtn1, l_Info.s_Localized));
		SetImage(m_Image, l_Info.s_Image);
		SetImage(m_Image2, l_Info.s_Image2);
		m_Callback = l_Info.s_Callback1;
	}

	private string Localize(string i_Text, bool i_Localized)
	{
		if (!i_Localized || string.IsNullOrEmpty(i_Text))
		{
			return i_Text;
		}
		return LocalizationManager.Instance.GetString(i_Text);
	}

	private void SetImage(PackedSprite i_Image, string i_Anim)
	{
		i_Image.gameObject.SetActive(!string.IsNullOrEmpty(i_Anim));
		if (!string.IsNullOrEmpty(i_Anim))
		{
			i_Image.PlayAnim(i_Anim);
		}
	}
	#endregion
}
