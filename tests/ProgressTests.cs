using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DravatroSerialization;
using UnityEngine;
using Xunit;

// Lives, progress saved and loaded, the level editor, leaderboards and achievements.
public class ProgressTests
{
	#region Helpers
	private static string Start(string i_Save, int i_Fps = 60)
	{
		return GameHost.Start(new string[] { "--seed", "1", "--save", i_Save, "--frames-per-second", i_Fps.ToString() });
	}

	// From the world map with the story popup open: level 1 played up to the board waiting for a swap.
	private static void PlayLevelOne()
	{
		foreach (string l_Command in new string[] { "tap Button_Ok", "tap Level01", "tap Button_Play", "tap Button_Ok", "tap Button_Ok", "tap Button_Ok" })
		{
			GameHost.Execute(l_Command);
		}
	}

	private static T LivesField<T>(string i_Name)
	{
		return (T)typeof(LivesManager).GetField(i_Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(LivesManager.Instance);
	}
	#endregion

	#region Played through the host
	[Fact]
	public void Progress_WonLevelShowsItsStarsAndTheNextOpenAfterRestart()
	{
		string l_Save = Boot.NewSaveFolder();
		Start(l_Save);
		PlayLevelOne();
		GameHost.Execute("key W");
		GameHost.Execute("quit");

		string l_Map = Start(l_Save);

		Assert.Contains("01:*** 02:... 03:#", l_Map);
		Assert.Equal(0, CurrentUserManager.Instance.HighestSuccessedLevel);
	}

	[Fact]
	public void Lives_LossTakesOneSavedAndReadBackThenRegainedAfterThirtyMinutes()
	{
		string l_Save = Boot.NewSaveFolder();
		Start(l_Save);
		PlayLevelOne();
		Assert.Contains("lives 4 | next life in 29:", GameHost.Execute("key E"));
		GameHost.Execute("quit");

		Assert.Contains("lives 4 | next life in", Start(l_Save, 1));
		Assert.Contains("lives 4", GameHost.Execute("wait 1790"));
		Assert.Contains("lives 5\n", GameHost.Execute("wait 15"));
	}

	[Fact]
	public void LevelEditor_SavedBoardIsReadBackEqualAndPlayed()
	{
		Boot.Start();
		string l_Data = Boot.NewSaveFolder();
		Application.dataPath = l_Data;
		try
		{
			BoardSaveObject l_Saved = new BoardSaveObject();
			int[] l_Grid = { 9, 1, 1, 0, 0, 0, 0, 0, 12, 0, 0, 0, 0, 13, 0, 0, 0, 0, 0, 0 };
			l_Saved.SaveBoard(1, 5, 4, 9, 0, 0, 10, 20, 30, l_Grid, new List<int> { 1, 2 });

			BoardSaveObject l_Read = BoardSaveObject.LoadBoardInGame(1);
			Assert.True(File.Exists(Path.Combine(l_Data, "Resources", "Levels", "Board1.bytes")));
			Assert.Equal(new object[] { 1, 5, 4, 9, 0, 0, 10, 20, 30 }, new object[] { l_Read.m_BoardNumber, l_Read.m_Column, l_Read.m_Row, l_Read.m_MoveLimit, l_Read.m_TimeLimit, l_Read.m_FireflyPercentage, l_Read.m_1Star, l_Read.m_2Star, l_Read.m_3Star });
			Assert.Equal(l_Grid, l_Read.m_Grid);
			Assert.Equal(new List<int> { 1, 2 }, l_Read.m_HackRoute);

			PlayLevelOne();
			string l_Board = GameHost.Execute("wait 1");
			Assert.Contains("Moves 9", l_Board);
			Assert.Contains("  15  ", l_Board);
			Assert.DoesNotContain("  20  ", l_Board);
		}
		finally
		{
			Application.dataPath = null;
			Directory.Delete(l_Data, true);
		}
	}

	[Fact]
	public void Leaderboards_WinSubmitsAreaAndTotalScoresAndNotifiesAchievements()
	{
		Boot.Start();
		CurrentUserManager.Instance.RegisterHighScore(30, 700, 1);
		PlayGameServices.SubmittedScores.Clear();
		PlayGameServices.UnlockedAchievements.Clear();
		PlayLevelOne();

		GameHost.Execute("key W");

		Assert.Contains(new KeyValuePair<string, long>("YOUR_LEADERBOARD_ID_VOLCANO", 20000), PlayGameServices.SubmittedScores);
		Assert.Contains(new KeyValuePair<string, long>("YOUR_LEADERBOARD_ID_TOTAL", 20700), PlayGameServices.SubmittedScores);
		Assert.NotEmpty(PlayGameServices.UnlockedAchievements);
	}
	#endregion

	#region Rules
	[Theory]
	[InlineData(5000, 2, 3000, 3, 5000, 3)]
	[InlineData(3000, 3, 5000, 1, 5000, 3)]
	public void HighScore_KeepsTheBestScoreAndTheBestStars(int i_Score1, int i_Stars1, int i_Score2, int i_Stars2, int i_Score, int i_Stars)
	{
		Boot.Start();
		CurrentUserManager.Instance.RegisterHighScore(4, i_Score1, i_Stars1);
		CurrentUserManager.Instance.RegisterHighScore(4, i_Score2, i_Stars2);

		Assert.Equal(i_Score, CurrentUserManager.Instance.GetLevelScore(4));
		Assert.Equal(i_Stars, CurrentUserManager.Instance.GetLevelStars(4));
		Assert.Equal(4, CurrentUserManager.Instance.HighestSuccessedLevel);
	}

	// Each level's score counts in the one area its scores are submitted to.
	[Theory]
	[InlineData(19, "VOLCANO", 1)]
	[InlineData(20, "CITY", 6)]
	[InlineData(40, "DOOM", 24)]
	[InlineData(60, "FINAL", 96)]
	public void Leaderboards_AreaScoreIsTheSumOfItsLevels(int i_Level, string i_Area, int i_AreaScore)
	{
		Boot.Start();
		int[] l_Levels = { 19, 20, 21, 40, 41, 60, 61 };
		for (int i = 0; i < l_Levels.Length; i++)
		{
			CurrentUserManager.Instance.RegisterHighScore(l_Levels[i], 1 << i, 1);
		}
		PlayGameServices.SubmittedScores.Clear();

		CurrentUserManager.Instance.RegisterHighScore(i_Level, 0, 0);

		Assert.Equal(new KeyValuePair<string, long>[] {
			new KeyValuePair<string, long>("YOUR_LEADERBOARD_ID_" + i_Area, i_AreaScore),
			new KeyValuePair<string, long>("YOUR_LEADERBOARD_ID_TOTAL", 127) }, PlayGameServices.SubmittedScores);
	}

	// Lives and the time of the loss as saved, read back after that many minutes away.
	[Theory]
	[InlineData(4, 10, 4, true)]
	[InlineData(4, 31, 5, false)]
	[InlineData(1, 65, 3, true)]
	[InlineData(4, 95, 5, false)]
	public void Lives_RegainedOnLoadByTheTimeAway(int i_Lives, int i_MinutesAway, int i_Expected, bool i_TimerRuns)
	{
		string l_Save = Boot.NewSaveFolder();
		Start(l_Save);
		Callback<BinaryWriter> l_Write = w =>
		{
			DravatroSerializer<int>.Write(w, i_Lives);
			DravatroSerializer<string>.Write(w, DateTime.Now.AddMinutes(-i_MinutesAway).ToString());
		};
		ProfileManager.Instance.Register(new RegisteredGameData(ProfileManager.ManagerId.Lives, r => { }, l_Write, () => { }), ProfileManager.GlobalFiles.GlobalFile);
		ProfileManager.Instance.SaveAllFiles();

		Start(l_Save, 1);

		Assert.Equal(i_Expected, LivesField<int>("m_CurrentNumberOfLives"));
		Assert.Equal(i_TimerRuns, LivesField<bool>("m_TimerInProgress"));
		// the time away past the lives regained counts for the next one
		if (i_TimerRuns)
		{
			Assert.Contains("lives " + (i_Expected + 1), GameHost.Execute("wait " + (60 * (30 - i_MinutesAway % 30) + 5)));
		}
	}

	[Fact]
	public void Lives_NeverUnderZero()
	{
		Boot.Start();
		string l_Screen = null;
		for (int i = 0; i < 6; i++)
		{
			l_Screen = GameHost.Execute("key Q");
		}
		Assert.Contains("lives 0 |", l_Screen);
	}

	[Fact]
	public void Serializer_ReadsBackEachTypeItWrites()
	{
		MemoryStream l_Stream = new MemoryStream();
		BinaryWriter l_Writer = new BinaryWriter(l_Stream);
		DravatroSerializer<int>.Write(l_Writer, -7);
		DravatroSerializer<bool>.Write(l_Writer, true);
		DravatroSerializer<string>.Write(l_Writer, "12/11/2026 02:49:36");
		DravatroSerializer<int[]>.Write(l_Writer, new int[] { 3, 0, 9 });
		DravatroSerializer<int[]>.Write(l_Writer, null);
		DravatroSerializer<List<int>, int>.Write(l_Writer, new List<int> { 50, 51 });
		DravatroSerializer<List<string>, string>.Write(l_Writer, new List<string> { "CODE1", "" });
		DravatroSerializer<Dictionary<int, int>, int, int>.Write(l_Writer, new Dictionary<int, int> { { 0, 20000 }, { 64, 5 } });
		l_Stream.Position = 0;
		BinaryReader l_Reader = new BinaryReader(l_Stream);
		int l_Int = 0;
		bool l_Bool = false;
		string l_String = null;
		int[] l_Array = null, l_Null = new int[1];
		List<int> l_Ints = null;
		List<string> l_Strings = null;
		Dictionary<int, int> l_Dictionary = null;

		DravatroSerializer<int>.Read(l_Reader, ref l_Int);
		DravatroSerializer<bool>.Read(l_Reader, ref l_Bool);
		DravatroSerializer<string>.Read(l_Reader, ref l_String);
		DravatroSerializer<int[]>.Read(l_Reader, ref l_Array);
		DravatroSerializer<int[]>.Read(l_Reader, ref l_Null);
		DravatroSerializer<List<int>, int>.Read(l_Reader, ref l_Ints);
		DravatroSerializer<List<string>, string>.Read(l_Reader, ref l_Strings);
		DravatroSerializer<Dictionary<int, int>, int, int>.Read(l_Reader, ref l_Dictionary);

		Assert.Equal(new object[] { -7, true, "12/11/2026 02:49:36" }, new object[] { l_Int, l_Bool, l_String });
		Assert.Equal(new int[] { 3, 0, 9 }, l_Array);
		Assert.Null(l_Null);
		Assert.Equal(new List<int> { 50, 51 }, l_Ints);
		Assert.Equal(new List<string> { "CODE1", "" }, l_Strings);
		Assert.Equal(new Dictionary<int, int> { { 0, 20000 }, { 64, 5 } }, l_Dictionary);
		Assert.Equal(l_Stream.Length, l_Stream.Position);
	}
	#endregion
}
