/*
 * Shows the value from GameBoardManager's OnPowerChanged in a SpriteText, using a fixed format
 * string. It also keeps static energy and combo amounts, shared by all instances.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////////////////
///  Power meter Field
////////////////////////////////////////////////////////////////////////////////
public class PowerMeter : MonoBehaviour
{
	public const string m_LocalizedString = "Power Meter : {0}";
	
	public static int m_EnergyMatch3 = 1;
	public static int m_EnergyMatch4 = 2;
	public static int m_EnergyMatch5 = 3;
	public static int m_ComboLevel2 = 1;
	public static int m_ComboLevel3 = 3;
	public static int m_ComboLevel4 = 6;
	public static int m_ComboLevel5 = 10;
	private SpriteText m_Text;

	void Awake()
	{
		m_Text = GetComponent<SpriteText>();
	}

	void OnDestroy()
	{
		if (GameBoardManager.Instance != null)
		{
			GameBoardManager.Instance.OnPowerChanged -= UpdateText;
		}
	}

    void Start()
    {
		GameBoardManager.Instance.OnPowerChanged += UpdateText;
	}

	void UpdateText(int i_Data)
	{
		// For example, 12 shows as "Power Meter : 12".
		m_Text.Text = string.Format(m_LocalizedString, i_Data);
	}
}
