using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Screens, popups, the LevelManager template, demo screens, ads, HUD widgets and debug keys.
public class ScreenTests
{
	private static string ToBoard()
	{
		Boot.Start();
		GameHost.Execute("tap Button_Ok");
		GameHost.Execute("tap Level01");
		return GameHost.Execute("tap Button_Play");
	}

	private static string CloseHelp()
	{
		string l_Screen = null;
		while (PopupManager.Instance.m_ListPopup.Count > 0)
		{
			l_Screen = GameHost.Execute("tap Button_Ok");
		}
		return l_Screen;
	}

	private static int Lives()
	{
		return (int)typeof(LivesManager).GetField("m_CurrentNumberOfLives", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(LivesManager.Instance);
	}

	#region Screens
	[Fact]
	public void AvatarScreen_BackReturnsThroughTheScreenPath()
	{
		Boot.Start();
		GameHost.Execute("tap Button_Ok");
		Assert.Contains("screen AvatarSelectionScreen", GameHost.Execute("tap Button_Avatar"));
		Assert.Equal(ApplicationConfig.SCREEN.WorldMapScreen, ApplicationManager.Instance.m_ScreenPath.Last());
		Assert.Contains("screen WorldMapScreen", GameHost.Execute("tap Button_Back"));
		Assert.DoesNotContain(ApplicationConfig.SCREEN.WorldMapScreen, ApplicationManager.Instance.m_ScreenPath);
	}

	[Theory]
	[InlineData("WorldMapScreen", "AvatarSelectionScreen", "DemosScreen", "WorldMapScreen,AvatarSelectionScreen")]
	[InlineData("WorldMapScreen,AvatarSelectionScreen", "DemosScreen", "WorldMapScreen", "")]
	[InlineData("WorldMapScreen,AvatarSelectionScreen", "DemosScreen", "AvatarSelectionScreen", "WorldMapScreen")]
	[InlineData("WorldMapScreen", "DemosScreen", "DemosScreen", "WorldMapScreen")]
	public void UpdateScreenPath_AddsTheLeftScreenOrCutsBackToTheEnteredOne(string i_Path, string i_Leaving, string i_Entering, string i_Expected)
	{
		Boot.Start("--screen", "DemosScreen");
		ApplicationManager l_App = ApplicationManager.Instance;
		l_App.m_ScreenPath = i_Path.Split(',').Select(s => (ApplicationConfig.SCREEN)System.Enum.Parse(typeof(ApplicationConfig.SCREEN), s)).ToList();
		l_App.UpdateScreenPath((ApplicationConfig.SCREEN)System.Enum.Parse(typeof(ApplicationConfig.SCREEN), i_Leaving), (ApplicationConfig.SCREEN)System.Enum.Parse(typeof(ApplicationConfig.SCREEN), i_Entering));
		Assert.Equal(i_Expected, string.Join(",", l_App.m_ScreenPath));
	}

	[Fact]
	public void LoadPreviousScreen_WithAnEmptyPathStaysAndKeepsInputFree()
	{
		Boot.Start("--screen", "DemosScreen");
		GameObject l_Screen = ApplicationManager.Instance.CurrentScreenObject;
		Assert.Empty(ApplicationManager.Instance.m_ScreenPath);
		ApplicationManager.Instance.LoadPreviousScreen();
		Assert.False(UIManager.instance.IsInputLocked());
		Assert.Contains("screen DemosScreen", GameHost.Execute("wait 1"));
		Assert.Same(l_Screen, ApplicationManager.Instance.CurrentScreenObject);
	}

	[Fact]
	public void LoadScreen_WithLoadingShowsTheLoadingScreenThenTheScreenInItsScene()
	{
		Boot.Start("--screen", "DemosScreen");
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.WorldMapScreen, true);
		bool l_Loading = false;
		for (int i = 0; i < 120 && !l_Loading; i++)
		{
			GameHost.RunFrames(1f / 60f);
			l_Loading = ApplicationManager.Instance.CurrentScreenObject != null && ApplicationManager.Instance.CurrentScreenObject.GetComponent<LoadingScreen>() != null;
		}
		Assert.True(l_Loading);
		Assert.True(UIManager.instance.IsInputLocked());
		Assert.Contains("scene WorldMap | screen WorldMapScreen", GameHost.Execute("wait 2"));
		Assert.False(UIManager.instance.IsInputLocked());
	}

	[Fact]
	public void StaticScreen_StaysUntilEachRequestIsHidden()
	{
		Boot.Start("--screen", "DemosScreen");
		ApplicationManager l_App = ApplicationManager.Instance;
		BaseScreen l_Given = null;
		l_App.LoadStaticScreen(ApplicationConfig.SCREEN.HelpScreen, s => l_Given = s);
		l_App.LoadStaticScreen(ApplicationConfig.SCREEN.HelpScreen, null);
		Assert.IsType<HelpScreen>(l_Given);
		Assert.Same(l_Given, l_App.GetStaticScreen(ApplicationConfig.SCREEN.HelpScreen));
		l_App.HideStaticScreen(ApplicationConfig.SCREEN.HelpScreen);
		Assert.Same(l_Given, l_App.GetStaticScreen(ApplicationConfig.SCREEN.HelpScreen));
		l_App.HideStaticScreen(ApplicationConfig.SCREEN.HelpScreen);
		GameHost.RunFrames(0.1f);
		Assert.Null(l_App.GetStaticScreen(ApplicationConfig.SCREEN.HelpScreen));
		Assert.False(l_Given);
	}
	#endregion

	#region Popups
	[Fact]
	public void BoardHelpPopups_StackAndHideTopFirstThenCamerasComeBack()
	{
		string l_Screen = ToBoard();
		Assert.Contains("popup HelpPopup,HelpPopup", l_Screen);
		BasePopup l_Top = PopupManager.Instance.m_CurrentPopup;
		int l_Count = PopupManager.Instance.m_ListPopup.Count;
		GameHost.Execute("tap Button_Ok");
		Assert.False(l_Top);
		Assert.Equal(l_Count - 1, PopupManager.Instance.m_ListPopup.Count);
		CloseHelp();
		Assert.Null(PopupManager.Instance.m_CurrentPopup);
		Assert.Contains(UIManager.instance.uiCameras, c => c.camera == GameBoardManager.Instance.m_HudCamera);
		Assert.DoesNotContain(UIManager.instance.uiCameras, c => c.camera == PopupManager.Instance.m_CameraPopupCollision);
	}

	[Fact]
	public void ShowPopup_InsertsALowerPriorityBelowAndQueuesOneAskedWhileProcessing()
	{
		Boot.Start();
		PopupManager l_Popups = PopupManager.Instance;
		l_Popups.ShowPopup(ApplicationConfig.POPUP.OneButtonPopup, 5, false, p => l_Popups.ShowPopup(ApplicationConfig.POPUP.EndLevelPopup, 5));
		l_Popups.ShowPopup(ApplicationConfig.POPUP.LevelInfoPopup, 1);
		Assert.Equal("StoryPopup1,LevelInfoPopup,OneButtonPopup,EndLevelPopup", string.Join(",", l_Popups.m_ListPopup.Select(p => p.name)));
		Assert.Equal("EndLevelPopup", l_Popups.m_CurrentPopup.name);
	}

	[Fact]
	public void SecondPopupManager_GoesAndTheFirstStays()
	{
		Boot.Start();
		PopupManager l_Popups = PopupManager.Instance;
		Object.Instantiate(l_Popups.gameObject);
		GameHost.RunFrames(0.1f);
		Assert.Same(l_Popups, PopupManager.Instance);
	}
	#endregion

	#region LevelManager template
	[Fact]
	public void LevelTemplate_WinsAfterFiveSecondsAndPausesTime()
	{
		Boot.Start("--level", Scenes.c_LevelTemplate);
		Assert.Contains("popup EndLevelPopup", GameHost.Execute("wait 2"));
		Assert.True(ProgressionManager.Instance.m_LevelCompleted);
		Assert.True(LevelManager.Instance.IsPaused);
		float l_Time = Time.time;
		GameHost.Execute("wait 1");
		Assert.Equal(l_Time, Time.time);
	}

	[Fact]
	public void LevelTemplate_SecondLevelManagerGoesAndTheFirstStays()
	{
		Boot.Start("--level", Scenes.c_LevelTemplate);
		LevelManager l_Level = LevelManager.Instance;
		Object.Instantiate(l_Level.gameObject);
		GameHost.RunFrames(0.1f);
		Assert.Same(l_Level, LevelManager.Instance);
	}
	#endregion

	#region Demo screens
	[Theory]
	[InlineData("Button_DynamicPool", "list ScrollList (50 items): Panel 1 Panel 2 Panel 3 Panel 4 Panel 5 [Panel 6]")]
	[InlineData("Button_SnapDetect", "SnapItemText=\"Panel 6\"")]
	[InlineData("Button_WithDots", "lit: . . . . O")]
	public void DemoScreen_DragScrollsTheListToAnItem(string i_Button, string i_Expected)
	{
		Boot.Start("--screen", "DemosScreen");
		GameHost.Execute("tap " + i_Button);
		CloseHelp();
		Assert.Contains(i_Expected, GameHost.Execute("drag -600 0"));
		Assert.Contains("screen DemosScreen", GameHost.Execute("tap Button_Back"));
	}
	#endregion

	#region Ads and rating
	[Theory]
	[InlineData(false, 121f, false)]
	[InlineData(true, 100f, false)]
	[InlineData(true, 121f, true)]
	public void Resume_ShowsAnAdOnlyAfterFirstBootAndEvery120Seconds(bool i_SecondBoot, float i_Wait, bool i_Shown)
	{
		string l_Save = Boot.NewSaveFolder();
		if (i_SecondBoot)
		{
			Boot.Start("--save", l_Save);
		}
		Boot.Start("--save", l_Save);
		int l_Shown = AdMob.ShownCount + Chartboost.ShownCount;
		GameHost.RunFrames(i_Wait - Time.time);
		GameHost.Execute("pause");
		GameHost.Execute("resume");
		Assert.Equal(i_Shown ? l_Shown + 1 : l_Shown, AdMob.ShownCount + Chartboost.ShownCount);
	}

	[Fact]
	public void RateThisApp_AsksForAReview()
	{
		Boot.Start();
		int l_Asked = EtceteraAndroid.ReviewPromptCount;
		ApplicationManager.Instance.RateThisApp();
		Assert.Equal(l_Asked + 1, EtceteraAndroid.ReviewPromptCount);
		Assert.Equal("Rate it", EtceteraAndroid.ReviewButtonTitles[2]);
	}
	#endregion

	#region HUD and widgets
	[Fact]
	public void Board_MatchChangesScoreMovesAndCardTexts()
	{
		ToBoard();
		Assert.Contains("Moves 20 | score 0 |", CloseHelp());
		string l_Screen = GameHost.Execute("swap 18 up");
		Assert.Contains("Moves 19 | score 150 |", l_Screen);
		Assert.Contains("[Teleport 1/10]", l_Screen);
	}

	[Fact]
	public void Widgets_ButtonColoursFireflySizeEmitterStopAndMenuTween()
	{
		ToBoard();
		// ColorBtnText on the popup's button: disabled colour
		UIButton l_Ok = PopupManager.Instance.m_CurrentPopup.GetComponentsInChildren<UIButton>().First(b => b.name == "Button_Ok");
		l_Ok.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Assert.Equal(l_Ok.GetComponent<ColorBtnText>().m_Disabled, l_Ok.GetComponent<SpriteText>().Color);
		// Resizer: a firefly from the pool sized to the tile
		GameObject l_Firefly = PoolManager.Instance.GetObjectForType("Firefly", false);
		GameHost.RunFrames(0.05f);
		Assert.Equal(GameBoardManager.Instance.m_TileSize * 0.8f, l_Firefly.GetComponent<StyleSheet>().Width, 3);
		// EmitterDelay: an FX stops emitting after its delay
		GameObject l_FX = PoolManager.Instance.GetObjectForType("FXBomb", false);
		GameHost.RunFrames(2.1f);
		Assert.False(l_FX.GetComponent<ParticleEmitter>().emit);
		// MenuTween: scales its object in, then calls back
		GameObject l_Menu = new GameObject("Menu");
		l_Menu.AddComponent<StyleSheet>();
		MenuTween l_Tween = l_Menu.AddComponent<MenuTween>();
		l_Tween.m_MovementIn = new MenuTween.Movement { m_ScaleEnable = true, m_Scale = new MenuTween.ScaleToHash { m_BeginScale = Vector3.zero, m_FinalScale = Vector3.one, m_Duration = 0.5f } };
		bool l_Done = false;
		l_Tween.PlayIn(() => l_Done = true);
		GameHost.RunFrames(0.6f);
		Assert.True(l_Done);
		Assert.Equal(Vector3.one, l_Menu.transform.localScale);
	}
	#endregion

	#region Debug keys
	[Theory]
	[InlineData("W", "Hack route cleared!")]
	[InlineData("E", "Hack failed")]
	[InlineData("Q", "(GridInput)")]
	public void BoardKey_CleansWinsOrLoses(string i_Key, string i_Expected)
	{
		ToBoard();
		CloseHelp();
		Assert.Contains(i_Expected, GameHost.Execute("key " + i_Key));
	}

	[Theory]
	[InlineData("Q", -1)]
	[InlineData("A", 1)]
	[InlineData("Space", 0)]
	public void LivesKey_RemovesOrAddsALife(string i_Key, int i_Change)
	{
		Boot.Start();
		GameHost.Execute("key Q");
		int l_Lives = Lives();
		GameHost.Execute("key " + i_Key);
		Assert.Equal(l_Lives + i_Change, Lives());
	}
	#endregion
}
