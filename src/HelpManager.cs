using UnityEngine;

/// <summary>
/// Help popups shown once each (remembered in the PlayerPrefs): texts "id_<name>_Title" and "id_<name>",
/// image animation "<name>". It lives on the persistent ApplicationLauncher object.
/// </summary>
public class HelpManager : BaseManager
{
	public enum HelpType
	{
		Dynamic,
	}

	private static HelpManager m_Instance;
	public static HelpManager Instance
	{
		get { return m_Instance; }
	}

	#region methods
	protected override void Awake()
	{
		m_Instance = this;
	}

	public void ShowTuto(HelpType i_Type, Callback i_Callback)
	{
		ShowHelpOnce("Help" + i_Type, i_Callback);
	}

	/// <summary>
	/// The first time: the help popup, whose button calls back. After: calls back at once.
	/// </summary>
	public void ShowHelpOnce(string i_Name, Callback i_Callback)
	{
		string l_Key = "HelpShown_" + i_Name;
		if (PlayerPrefs.GetInt(l_Key) == 0)
		{
			PlayerPrefs.SetInt(l_Key, 1);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.HelpPopup,
				new PopupManager.SetInfoHelpPopup("id_" + i_Name + "_Title", "id_" + i_Name, "", i_Callback, "", i_Name, "", true));
		}
		else if (i_Callback != null)
		{
			i_Callback();
		}
	}
	#endregion
}
