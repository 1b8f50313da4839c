using System.Linq;
using UnityEngine;
using Xunit;

// The world map and avatars, and the rules they rest on.
public class MapTests
{
	private static string StartOnMap()
	{
		Boot.Start();
		GameHost.Execute("tap Button_Ok");
		return GameHost.Execute("wait 4");
	}

	private static string Restart(string i_Save)
	{
		return GameHost.Start(new string[] { "--seed", "1", "--save", i_Save });
	}

	[Fact]
	public void WorldMap_NewProfileStoryOnce_Level1Open_PlayThenWinOpensLevel2()
	{
		string l_Save = Boot.NewSaveFolder();
		Assert.Contains("popup StoryPopup1", Restart(l_Save));
		string l_Map = GameHost.Execute("tap Button_Ok");
		Assert.Contains("01:...", l_Map);
		Assert.Contains("02:#", l_Map);
		Assert.Contains("65:#", l_Map);
		Assert.Contains("LevelID=\"1\"", GameHost.Execute("tap Level01"));
		Assert.Contains("board level 1 ", GameHost.Execute("tap Button_Play"));
		GameHost.Execute("tap Button_Ok");
		GameHost.Execute("tap Button_Ok");
		GameHost.Execute("tap Button_Ok");
		GameHost.Execute("key W");
		GameHost.Execute("tap Button_Menu");
		l_Map = GameHost.Execute("wait 3");
		Assert.Contains("01:***", l_Map);
		Assert.Contains("02:...", l_Map);
		Assert.Contains("03:#", l_Map);
		Assert.DoesNotContain("StoryPopup", Restart(l_Save));
	}

	// A locked level refuses its button and its world node; an open level's node opens the same popup as its button.
	[Theory]
	[InlineData("Level03", false)]
	[InlineData("Level03/NodeCollider", false)]
	[InlineData("Level01/NodeCollider", true)]
	public void WorldMap_TapOnLevel_OpensInfoOnlyUpToTheUnlockBound(string i_Target, bool i_Opens)
	{
		StartOnMap();
		string l_Screen = GameHost.Execute("tap " + i_Target);
		Assert.Equal(i_Opens, l_Screen.Contains("popup LevelInfoPopup: LevelID=\"1\""));
		Assert.Equal(i_Opens ? 1 : 0, PopupManager.Instance.m_ListPopup.Count);
	}

	[Fact]
	public void WorldMap_CameraZoomsOnArrowKeysAndPansOnDrag()
	{
		StartOnMap();
		Camera l_Camera = MapManager.Instance.m_WorldCamera;
		float l_Zoom = l_Camera.orthographicSize;
		GameHost.Execute("key DownArrow");
		Assert.True(l_Camera.orthographicSize > l_Zoom);
		GameHost.Execute("key UpArrow");
		Assert.Equal(l_Zoom, l_Camera.orthographicSize, 3);
		Vector3 l_Pos = l_Camera.transform.position;
		GameHost.Execute("drag 0 -200");
		Assert.True(l_Camera.transform.position.y > l_Pos.y + 1f);
		// a move to a place calls back once it is there
		bool l_There = false;
		MapManager.Instance.m_CameraWorldMap.ZoomOnPos(false, l_Pos, true, false, false, true, () => l_There = true);
		GameHost.Execute("wait 5");
		Assert.True(l_There);
	}

	// Level 65 won: the end-of-game popup once, then with every star the all-stars popup; both leave no back state.
	[Fact]
	public void WorldMap_EndOfGamePopupThenAllStarsPopup()
	{
		string l_Save = Boot.NewSaveFolder();
		Restart(l_Save);
		for (int i = 0; i < 65; i++)
		{
			CurrentUserManager.Instance.RegisterHighScore(i, 1000, 3);
		}
		CurrentUserManager.Instance.HighestSuccessedLevel = 64;
		ProfileManager.Instance.SaveAllFiles();
		int l_BackStates = NoodleBackHandler.States.Count;
		Assert.Contains("popup StoryPopup5", Restart(l_Save));
		Assert.Contains("Title=\"The End\"", GameHost.Execute("tap Button_Ok"));
		GameHost.Execute("tap Button_Ok");
		Assert.Equal(65, CurrentUserManager.Instance.HighestSuccessedLevel);
		Assert.Contains("popup AllStarsPopup", Restart(l_Save));
		Assert.DoesNotContain("popup AllStarsPopup", GameHost.Execute("tap Button_Ok"));
		Assert.Equal(66, CurrentUserManager.Instance.HighestSuccessedLevel);
		Assert.Equal(l_BackStates, NoodleBackHandler.States.Count);
	}

	[Fact]
	public void Avatars_LockedRefused_LionTaken_ItsCardsOnTheBoardAfterARestart()
	{
		string l_Save = Boot.NewSaveFolder();
		Restart(l_Save);
		GameHost.Execute("tap Button_Ok");
		GameHost.Execute("tap Button_Avatar");
		GameHost.Execute("tap Button_Monkey");
		Assert.Equal(CardManager.Avatar.Fox, CardManager.Instance.SelectedAvatar);
		GameHost.Execute("tap Button_Lion");
		Assert.Equal(CardManager.Avatar.Lion, CardManager.Instance.SelectedAvatar);
		Assert.Contains("screen WorldMapScreen", GameHost.Execute("tap Button_Back"));
		Restart(l_Save);
		GameHost.Execute("tap Level01");
		Assert.Contains("cards: [LevelUp 0/12] [QuakeStomp 0/15]", GameHost.Execute("tap Button_Play"));
	}

	[Theory]
	[InlineData(-1, CardManager.Avatar.Lion, true)]
	[InlineData(8, CardManager.Avatar.Fox, false)]
	[InlineData(9, CardManager.Avatar.Fox, true)]
	[InlineData(18, CardManager.Avatar.Monkey, false)]
	[InlineData(19, CardManager.Avatar.Monkey, true)]
	[InlineData(28, CardManager.Avatar.Porcupine, false)]
	[InlineData(29, CardManager.Avatar.Porcupine, true)]
	[InlineData(38, CardManager.Avatar.Hawk, false)]
	[InlineData(39, CardManager.Avatar.Hawk, true)]
	public void IsAvatarAvailable_ByHighestLevel(int i_Level, CardManager.Avatar i_Avatar, bool i_Available)
	{
		Boot.Start();
		Assert.Equal(i_Available, CardManager.Instance.IsAvatarAvailable(i_Level, i_Avatar));
	}

	[Fact]
	public void UnlockAvatar_NewCodeKnownCodeBadCode()
	{
		Boot.Start();
		Assert.False(CardManager.Instance.IsAvatarAvailable(-1, CardManager.Avatar.Fox));
		Assert.Equal(1, CurrentUserManager.Instance.UnlockAvatar("000000000"));
		Assert.True(CardManager.Instance.IsAvatarAvailable(-1, CardManager.Avatar.Fox));
		Assert.Equal(0, CurrentUserManager.Instance.UnlockAvatar("000000000"));
		Assert.Equal(-1, CurrentUserManager.Instance.UnlockAvatar("123456789"));
	}

	[Fact]
	public void Stars_AllStarsAndStarsBool_KeepTheBestOfALevel()
	{
		Boot.Start();
		CurrentUserManager l_User = CurrentUserManager.Instance;
		l_User.RegisterHighScore(0, 5000, 2);
		l_User.RegisterHighScore(0, 3000, 1);
		l_User.RegisterHighScore(64, 9000, 3);
		Assert.Equal(5, l_User.GetAllStars());
		Assert.Equal(new bool[] { true, true, false }, l_User.GetLevelStarsBool(0));
		Assert.Equal(new bool[] { false, false, false }, l_User.GetLevelStarsBool(1));
		Assert.Equal(new bool[] { true, true, true }, l_User.GetLevelStarsBool(64));
	}

	// LevelButton.Init: a level is open up to the highest won (0-based) + 2; the level just unlocked opens after its FX.
	[Theory]
	[InlineData(-1, 1, false, true)]
	[InlineData(-1, 2, false, false)]
	[InlineData(3, 5, false, true)]
	[InlineData(3, 6, false, false)]
	[InlineData(3, 5, true, true)]
	public void LevelButtonInit_OpenUpToHighestWonPlusTwo(int i_Highest, int i_Level, bool i_UnlockFX, bool i_Open)
	{
		StartOnMap();
		CurrentUserManager.Instance.HighestSuccessedLevel = i_Highest;
		CurrentUserManager.Instance.UnlockLevelFX = i_UnlockFX;
		LevelButton l_Button = ((GameObject)Object.Instantiate(Resources.Load("WorldMap/LevelButton"))).GetComponent<LevelButton>();
		l_Button.Init(i_Level, MapManager.Instance.m_WorldCamera);
		Assert.Equal(i_Open && !i_UnlockFX, l_Button.m_LevelBtn.controlIsEnabled);
		GameHost.RunFrames(3f);
		Assert.Equal(i_Open, l_Button.m_LevelBtn.controlIsEnabled);
		Assert.False(CurrentUserManager.Instance.UnlockLevelFX);
	}
}
