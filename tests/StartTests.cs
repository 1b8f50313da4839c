using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void Start_ShowsSplashThenWorldMapWithANewProfile()
	{
		string l_Screen = Boot.Start();
		Assert.Contains("screen SplashScreenClient", l_Screen);
		Assert.Contains("scene WorldMap | screen WorldMapScreen", l_Screen);
		Assert.Equal(-1, CurrentUserManager.Instance.HighestSuccessedLevel);
	}

	// The launcher's manager made again while the first one lives: the copy goes and loads no screen.
	[Fact]
	public void Start_ASecondApplicationManagerLoadsNoScreen()
	{
		Boot.Start();
		ApplicationManager l_App = ApplicationManager.Instance;
		GameObject l_Copy = new GameObject("ApplicationLauncher");
		l_Copy.SetActive(false);
		l_Copy.AddComponent<ApplicationManager>().m_FirstScreen = ApplicationConfig.SCREEN.AvatarSelectionScreen;
		l_Copy.SetActive(true);
		Assert.Contains("screen WorldMapScreen", GameHost.Execute("wait 1"));
		Assert.Same(l_App, ApplicationManager.Instance);
		Assert.Empty(Object.FindObjectsOfType(typeof(AvatarSelectionScreen)));
	}
}
