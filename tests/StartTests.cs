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
}
