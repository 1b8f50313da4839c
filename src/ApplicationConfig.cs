using UnityEngine;

public static class ApplicationConfig
{
	public const int INTEGER_FIVE = 5;
	public const int INTEGER_TEN = 10;
	public const int INTEGER_THIRTY = 30;
	public const int INTEGER_SIXTY = 60;

	public enum SCREEN
	{
		None,
		SplashScreenClient,
		LoadingScreen,
		WorldMapScreen,
		AvatarSelectionScreen,
		DemosScreen,
		DemosScrollDynamicPoolScreen,
		DemosScrollSnapDetectScreen,
		DemosScrollWithDotsScreen,
		HelpScreen,
	}

	public enum SCENE
	{
		None,
		ApplicationLauncher,
		WorldMap,
		UIMainScreen,
	}

	public enum POPUP
	{
		None,
		EndLevelPopup,
		ResultPopup,
		LevelInfoPopup,
		UnlockCharacterPopup,
		StoryPopup1,
		StoryPopup2,
		StoryPopup3,
		StoryPopup4,
		StoryPopup5,
		OneButtonPopup,
		HelpPopup,
		AllStarsPopup,
		NoMoreLivesPopup,
		BuySenseiPopup,
	}

	public enum LAYER
	{
		NoCamera,
		PopupCollision,
		Popup,
	}

	public enum MESSAGE
	{
		UnlockScreen,
	}

	// Build settings written by the build machine (Resources "BuildbotConfig", empty when absent)
	public class ApplicationData
	{
		public string m_BuildConfig = string.Empty;

		public static ApplicationData LoadBuildbotConfig()
		{
			ApplicationData l_Data = new ApplicationData();
			TextAsset l_Asset = Resources.Load("BuildbotConfig", typeof(TextAsset)) as TextAsset;
			if (l_Asset != null)
			{
				l_Data.m_BuildConfig = l_Asset.text;
			}
			return l_Data;
		}
	}
}
