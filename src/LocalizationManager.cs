using System.Collections.Generic;
using UnityEngine;

// Texts of the game, from the TextAsset Resources "Localization/en": one "id=text" a line
public class LocalizationManager
{
	private const string m_File = "Localization/en";

	private static LocalizationManager s_Instance;
	public static LocalizationManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new LocalizationManager();
			}
			return s_Instance;
		}
	}

	private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

	private LocalizationManager()
	{
		TextAsset l_Asset = Resources.Load(m_File, typeof(TextAsset)) as TextAsset;
		if (l_Asset == null)
		{
			Debug.LogWarning("[LocalizationManager] No localization file " + m_File);
			return;
		}
		foreach (string l_Line in l_Asset.text.Split('\n'))
		{
			int l_Separator = l_Line.IndexOf('=');
			if (l_Separator > 0)
			{
				m_Texts[l_Line.Substring(0, l_Separator).Trim()] = l_Line.Substring(l_Separator + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
	}

	// The text of the id (the id itself when it has none)
	public string GetString(string i_Id)
	{
		string l_Text;
		return m_Texts.TryGetValue(i_Id, out l_Text) ? l_Text : i_Id;
	}
}
