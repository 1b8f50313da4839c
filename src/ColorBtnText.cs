/*
 * Sets a button label's SpriteText color from press, release and disabled handlers, and passes its
 * text through the Text property.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////////////////
///  Color Button Text
////////////////////////////////////////////////////////////////////////////////
public class ColorBtnText : MonoBehaviour
{
	public Color m_On;
	public Color m_Off;
	public Color m_Disabled;
	private SpriteText m_ControlText;

	public void Awake()
    {
		// The other members all use this reference, so they only work after Awake has run.
		m_ControlText = GetComponent<SpriteText>();
	}

	public void OnPress()
	{
		m_ControlText.Color = m_On;
	}

	public void OnRelease()
	{
		m_ControlText.Color = m_Off;
	}

	public void OnDisabled()
	{
		m_ControlText.Color = m_Disabled;
	}

	public string Text
	{
		get
		{
			return m_ControlText.Text;
		}

		set
		{
			m_ControlText.Text = value;
		}
	}
}
