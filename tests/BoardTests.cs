using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Play, special tiles, fireflies and the end of a level through the host's GameBoard scene, and the board rules they rest on.
public class BoardTests
{
	#region Helpers
	// Boots (fresh profile, or one whose highest won level is i_Level - 1), plays level i_Level and closes its help popups.
	private static string Board(int i_Level, int i_Seed = 1)
	{
		string l_Save = Boot.NewSaveFolder();
		Boot.Start("--save", l_Save);
		GameHost.Execute("tap Button_Ok");
		if (i_Level > 1)
		{
			CurrentUserManager.Instance.HighestSuccessedLevel = i_Level - 2;
			ProfileManager.Instance.SaveAllFiles();
		}
		Boot.Start("--save", l_Save, "--seed", i_Seed.ToString());
		GameHost.Execute("tap Level" + i_Level.ToString("00"));
		string l_Screen = GameHost.Execute("tap Button_Play");
		while (l_Screen.Contains("popup HelpPopup"))
		{
			l_Screen = GameHost.Execute("tap Button_Ok");
		}
		return l_Screen;
	}

	private static int Seconds(string i_Screen)
	{
		return int.Parse(System.Text.RegularExpressions.Regex.Match(i_Screen, @"\(GridInput\) \| Time (\d+)").Groups[1].Value);
	}

	private static GameBoardManager Game { get { return GameBoardManager.Instance; } }
	#endregion

	#region Played through the host
	[Fact]
	public void Play_MatchingSwapScoresAndRefills_OtherSwapIsReversed()
	{
		Assert.Contains("board level 1 (GridInput) | Moves 20 | score 0", Board(1));
		Assert.Contains("(GridInput) | Moves 19 | score 150", GameHost.Execute("swap 18 up"));
		Assert.All(Game.CurrentLevelInfo.m_GridInfos.Where(g => g.m_IsAvailable), g => Assert.NotNull(g.m_CurrentTile));
		TileInfo.TileColor l_Before = Game.GetTileColor(0);
		Assert.Contains("(GridInput) | Moves 19 | score 150", GameHost.Execute("swap 0 right"));
		Assert.Equal(l_Before, Game.GetTileColor(0));
	}

	[Fact]
	public void Special_FourMakesDeletionChipThatClearsItsColumn()
	{
		Board(1, 4);
		GameHost.Execute("swap 11 right");
		Assert.Equal(TileBoost.TilePower.DeletionChip, Game.GetTileBoost(26));
		Assert.Contains("Moves 18 | score 5,100", GameHost.Execute("swap 26 down"));
	}

	[Fact]
	public void Firefly_SpawnsAfterValidMoves()
	{
		Board(11);
		string l_Screen = string.Empty;
		foreach (string l_Swap in new string[] { "37 right", "21 down", "21 down", "21 down" })
		{
			l_Screen = GameHost.Execute("swap " + l_Swap);
		}
		Assert.Contains("Bf", l_Screen);
		Assert.True(Game.GetFirefly(34));
		// The board goes on after the spawn
		Assert.Contains("(GridInput) | Moves 17", GameHost.Execute("swap 40 right"));
	}

	[Fact]
	public void End_WinShowsResultAndNextLoadsLevel2()
	{
		Board(1);
		string l_Screen = GameHost.Execute("swap 43 down");
		Assert.Contains("popup ResultPopup: Title=\"Hack route cleared!\"", l_Screen);
		Assert.Equal(0, CurrentUserManager.Instance.HighestSuccessedLevel);
		Assert.Equal(3, Game.CurrentStars);
		Assert.Contains("board level 2 (", GameHost.Execute("tap Button_Next"));
	}
	#endregion

	#region Rules and branches
	[Theory]
	[InlineData("11 right", 26, TileBoost.TilePower.DeletionChip)]
	[InlineData("29 right", 43, TileBoost.TilePower.StallGem)]
	[InlineData("33 right", 44, TileBoost.TilePower.FireBomb)]
	public void Special_MatchShapeMakesItsBoost(string i_Swap, int i_Tile, TileBoost.TilePower i_Power)
	{
		Board(1, 4);
		GameHost.Execute("swap " + i_Swap);
		Assert.Equal(i_Power, Game.GetTileBoost(i_Tile));
	}

	// A colour magnet swapped with a neighbour that makes no line: the move stands and the magnet goes off
	[Fact]
	public void Special_ColorMagnetSwappedWithoutALineClearsTheOtherColour()
	{
		Board(1);
		Game.BoostTile(0, TileBoost.TilePower.ColorMagnet);
		string l_Screen = GameHost.Execute("swap 0 right");
		Assert.Contains("(GridInput) | Moves 19 |", l_Screen);
		Assert.DoesNotContain("| score 0 |", l_Screen);
	}

	[Fact]
	public void Special_StallGemAddsFourMoves()
	{
		Board(1, 4);
		Assert.Contains("Moves 19 |", GameHost.Execute("swap 29 right"));
		Assert.Contains("Moves 22 |", GameHost.Execute("swap 43 right"));
	}

	[Fact]
	public void End_LossOnMovesTakesALifeAndRetryReloads()
	{
		Board(1);
		Game.PlayerMoves = 1;
		string l_Screen = GameHost.Execute("swap 18 up");
		Assert.Contains("(GridLoser) | Moves 0", l_Screen);
		Assert.Contains("popup ResultPopup: Title=\"Hack failed\"", l_Screen);
		Assert.Equal(4, typeof(LivesManager).GetField("m_CurrentNumberOfLives", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(LivesManager.Instance));
		Assert.Contains("board level 1 (GridInput) | Moves 20 | score 0", GameHost.Execute("tap Button_Retry"));
	}

	[Fact]
	public void TimeLevel_CountsDownThenLoses()
	{
		int l_Start = Seconds(Board(6));
		Assert.InRange(l_Start - Seconds(GameHost.Execute("wait 10")), 10, 11);
		Assert.Contains("popup ResultPopup: Title=\"Hack failed\"", GameHost.Execute("wait 80"));
	}

	[Fact]
	public void Verifier_FindsThePossibleMove_AndNoneCleansTheBoard()
	{
		Board(1);
		Assert.Contains(Game.m_PossibilityMatch, m => m.m_TileToMove == 11 && m.m_MatchingTiles.Contains(18));
		// A pattern without any possible move: GridVerifier finds none, GridCleaner refills the board
		for (int i = 0; i < Game.LevelLength; i++)
		{
			if (Game.GetTileColor(i) != TileInfo.TileColor.Count)
			{
				Game.ChangeTileColor(i, (TileInfo.TileColor)((i % 7 + 2 * (i / 7)) % 5));
			}
		}
		Assert.Contains("(GridInput)", GameHost.Execute("key A"));
		Assert.NotEmpty(Game.m_PossibilityMatch);
	}

	[Theory]
	[InlineData(0, new int[] { 1, 7 })]
	[InlineData(24, new int[] { 23, 25, 17, 31 })]
	[InlineData(42, new int[] { 43, 35 })]
	public void LevelInfos_NeighboursStopAtEdgesAndEmptyCells(int i_Tile, int[] i_Expected)
	{
		Board(1);
		Assert.Equal(i_Expected, Game.CurrentLevelInfo.GetNeighbours(i_Tile).Keys);
	}

	[Theory]
	[InlineData(24, 1, new int[] { 16, 17, 18, 23, 25, 30, 31, 32 })]
	[InlineData(0, 1, new int[] { 1, 7, 8 })]
	[InlineData(24, 0, new int[0])]
	public void LevelInfos_RadiusNeighbours(int i_Tile, int i_Radius, int[] i_Expected)
	{
		Board(1);
		Assert.Equal(i_Expected, Game.CurrentLevelInfo.GetRadiusNeighbours(i_Tile, i_Radius).OrderBy(t => t));
	}

	[Fact]
	public void LevelInfos_ChangeRandomToColorChangesThatManyTiles()
	{
		Board(1);
		int l_Red = Enumerable.Range(0, Game.LevelLength).Count(i => Game.GetTileColor(i) == TileInfo.TileColor.Red);
		Game.CurrentLevelInfo.ChangeRandomToColor(TileInfo.TileColor.Red, 1);
		Assert.Equal(l_Red + 1, Enumerable.Range(0, Game.LevelLength).Count(i => Game.GetTileColor(i) == TileInfo.TileColor.Red));
	}

	[Fact]
	public void LevelInfos_FallTakesTheTileAboveOrANewOneOnTop()
	{
		Board(1);
		GridInfo[] l_Grid = Game.CurrentLevelInfo.m_GridInfos;
		TileInfo l_Above = l_Grid[9].m_CurrentTile;
		l_Grid[16].m_CurrentTile = null;
		Assert.True(Game.CurrentLevelInfo.FallTile(16));
		Assert.Same(l_Above, l_Grid[16].m_CurrentTile);
		Assert.Null(l_Grid[9].m_CurrentTile);
		Assert.False(Game.CurrentLevelInfo.FallTile(23));
		l_Grid[2].m_CurrentTile = null;
		Assert.True(Game.CurrentLevelInfo.FallTile(2));
		Assert.NotNull(l_Grid[2].m_CurrentTile);
	}
	#endregion
}
