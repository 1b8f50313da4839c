using UnityEngine;

/// <summary>
/// Story of the player's world (StoryPopup1..4: worlds of 20 levels, StoryPopup5: all levels won), shown once each
/// (remembered in the PlayerPrefs), then the callback. It lives on the persistent ApplicationLauncher object.
/// </summary>
public class StoryManager : BaseManager
{
	private const int m_LevelsByWorld = 20;
	private const int m_LevelCount = 65;

	private static StoryManager m_Instance;
	public static StoryManager Instance
	{
		get { return m_Instance; }
	}

	#region methods
	protected override void Awake()
	{
		m_Instance = this;
	}

	public void ShowStory(Callback i_Callback)
	{
		int l_NextLevel = CurrentUserManager.Instance.HighestSuccessedLevel + 1;
		int l_Story = l_NextLevel >= m_LevelCount ? 5 : l_NextLevel / m_LevelsByWorld + 1;
		string l_Key = "StoryShown_" + l_Story;
		if (PlayerPrefs.GetInt(l_Key) == 0)
		{
			PlayerPrefs.SetInt(l_Key, 1);
			PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.StoryPopup1 + (l_Story - 1),
				new PopupManager.SetInfoOneButton("", "", i_Callback, ""));
		}
		else
		{
			i_Callback();
		}
	}
	#endregion
}
