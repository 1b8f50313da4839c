using System.Collections.Generic;
using System.Linq;
using Xunit;

// Power cards: charged, tapped in the host, their effect on the board, the card used.
public class CardTests
{
	private const string c_PowerUsed = "YOUR_ACHIEVEMENT_ID_POWER_USED";

	#region Helpers
	// A fresh profile that has won up to level 39 (every avatar unlocked), the avatar selected, level i_Level on screen, tutorials closed.
	private static GameBoardManager Play(int i_Level, CardManager.Avatar i_Avatar)
	{
		Boot.Start();
		CurrentUserManager.Instance.RegisterHighScore(39, 0, 0);
		Assert.True(CurrentUserManager.Instance.SelectAvatar(i_Avatar));
		GameHost.Execute("tap Button_Ok");
		GameHost.Execute("tap Level" + i_Level.ToString("00"));
		GameHost.Execute("tap Button_Play");
		GameHost.Execute("wait 1");
		for (int i = 0; i < 6 && PopupManager.Instance.m_CurrentPopup != null; i++)
		{
			GameHost.Execute("tap Button_Ok");
		}
		Assert.Equal(GameBoardManager.States.GridInput, GameBoardManager.Instance.CurrentState);
		return GameBoardManager.Instance;
	}

	private static BaseCard Card(string i_Name)
	{
		return new BaseCard[] { CardManager.Instance.CardSlot1, CardManager.Instance.CardSlot2, CardManager.Instance.CardSlot3 }.Single(c => c.name.StartsWith(i_Name));
	}

	private static TileInfo[] Tiles()
	{
		return GameBoardManager.Instance.CurrentLevelInfo.m_GridInfos.Select(g => g.m_CurrentTile).ToArray();
	}

	private static int PowerUsed()
	{
		int l_Steps;
		return PlayGameServices.AchievementSteps.TryGetValue(c_PowerUsed, out l_Steps) ? l_Steps : 0;
	}
	#endregion

	#region Each avatar's cards
	[Theory]
	[InlineData(CardManager.Avatar.Lion, "[LevelUp 0/12] [QuakeStomp 0/15] [SenseiPunch stock !]")]
	[InlineData(CardManager.Avatar.Monkey, "[FirePunch 0/10] [MonkeyStrike 0/15] [SenseiPunch stock !]")]
	[InlineData(CardManager.Avatar.Porcupine, "[Growth 0/12] [Crush 0/10] [SenseiPunch stock !]")]
	[InlineData(CardManager.Avatar.Hawk, "[Debugg 0/12] [BatchDelete 0/15] [SenseiPunch stock !]")]
	public void SelectedAvatar_BringsItsThreeCards(CardManager.Avatar i_Avatar, string i_Cards)
	{
		Play(1, i_Avatar);
		Assert.Contains("cards: " + i_Cards, GameHost.Render());
	}
	#endregion

	#region Card effects
	[Fact]
	public void Teleport_TwoTapsSwapTheTiles_AndTheCardIsUsed()
	{
		GameBoardManager l_Board = Play(1, CardManager.Avatar.Fox);
		CardManager.Instance.AddEnergyToCards(20);
		TileInfo.TileColor l_A = l_Board.GetTileColor(0), l_B = l_Board.GetTileColor(48);
		Assert.Contains("TELEPORT: TAP THE FIRST TILE", GameHost.Execute("tap Teleport"));
		Assert.Contains("TELEPORT: TAP WHERE IT GOES", GameHost.Execute("touch 0"));
		GameHost.Execute("touch 48");
		Assert.Equal(l_B, l_Board.GetTileColor(0));
		Assert.Equal(l_A, l_Board.GetTileColor(48));
		Assert.Equal(0, Card("Teleport").m_CurrentEnergy);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(6)]
	public void Meditate_GivesMovesOrTime(int i_Level)
	{
		GameBoardManager l_Board = Play(i_Level, CardManager.Avatar.Fox);
		CardManager.Instance.AddEnergyToCards(20);
		int l_Moves = l_Board.PlayerMoves;
		float l_Time = l_Board.Timer;
		GameHost.Execute("tap Meditate");
		if (l_Board.GetGameMode == GameBoardManager.GameMode.MoveLimit)
		{
			Assert.Equal(l_Moves + 4, l_Board.PlayerMoves);
		}
		else
		{
			Assert.InRange(l_Board.Timer, l_Time + 15f, l_Time + 20f);
		}
		Assert.Equal(0, Card("Meditate").m_CurrentEnergy);
	}

	[Fact]
	public void LevelUp_BoostsTheTappedTile()
	{
		GameBoardManager l_Board = Play(1, CardManager.Avatar.Lion);
		CardManager.Instance.AddEnergyToCards(20);
		int l_Used = PowerUsed();
		GameHost.Execute("tap LevelUp");
		GameHost.Execute("touch 24");
		Assert.NotEqual(TileBoost.TilePower.None, l_Board.GetTileBoost(24));
		Assert.Equal(l_Used + 1, PowerUsed());
		Assert.Equal(0, Card("LevelUp").m_CurrentEnergy);
	}

	[Fact]
	public void QuakeStomp_SetsOffEveryBoostedTile()
	{
		GameBoardManager l_Board = Play(1, CardManager.Avatar.Lion);
		CardManager.Instance.AddEnergyToCards(20);
		GameHost.Execute("tap LevelUp");
		GameHost.Execute("touch 24");
		CardManager.Instance.AddEnergyToCards(20);
		int l_Used = PowerUsed();
		int[] l_Boosted = Enumerable.Range(0, l_Board.LevelLength).Where(i => l_Board.GetTileBoost(i) != TileBoost.TilePower.None).ToArray();
		Assert.NotEmpty(l_Boosted);
		GameHost.Execute("tap QuakeStomp");
		// the boosted tiles went off (a cascade may make new boosts elsewhere)
		Assert.All(l_Boosted, i => Assert.Equal(TileBoost.TilePower.None, l_Board.GetTileBoost(i)));
		Assert.Equal(l_Used + 1, PowerUsed());
	}

	// Cards that act on the tapped tile: the cells they clear (the tile there is replaced; cells under a cleared
	// column are left out, as the pool may drop the same tile object back there)
	[Theory]
	[InlineData(CardManager.Avatar.Monkey, "FirePunch", 24, new int[] { 24 })]
	[InlineData(CardManager.Avatar.Monkey, "MonkeyStrike", 24, new int[] { 16, 17, 18, 23, 24, 25, 30, 31, 32 })]
	[InlineData(CardManager.Avatar.Hawk, "BatchDelete", 24, new int[] { 3, 10, 17, 21, 22, 23, 24, 25, 26, 27 })]
	[InlineData(CardManager.Avatar.Porcupine, "Crush", 24, new int[] { 14, 20, 24, 28, 41, 44 })]
	public void TileCard_ClearsItsCells(CardManager.Avatar i_Avatar, string i_Card, int i_Tile, int[] i_Cleared)
	{
		Play(1, i_Avatar);
		CardManager.Instance.AddEnergyToCards(20);
		TileInfo[] l_Before = Tiles();
		int l_Used = PowerUsed();
		GameHost.Execute("tap " + i_Card);
		GameHost.Execute("touch " + i_Tile);
		TileInfo[] l_After = Tiles();
		Assert.All(i_Cleared, c => Assert.NotSame(l_Before[c], l_After[c]));
		Assert.Equal(l_Used + 1, PowerUsed());
		Assert.False(Card(i_Card).m_CardIsActivated);
	}

	[Fact]
	public void Growth_SpreadsTheTappedColour()
	{
		GameBoardManager l_Board = Play(1, CardManager.Avatar.Porcupine);
		CardManager.Instance.AddEnergyToCards(20);
		TileInfo.TileColor l_Colour = l_Board.GetTileColor(24);
		TileInfo[] l_Others = Tiles().Where(t => t != null && t.m_Color != l_Colour).ToArray();
		int l_Used = PowerUsed();
		GameHost.Execute("tap Growth");
		GameHost.Execute("touch 24");
		Assert.Contains(l_Others, t => t.m_Color == l_Colour);
		Assert.Equal(l_Used + 1, PowerUsed());
	}

	[Fact]
	public void Debugg_ClearsTheFireflies()
	{
		GameBoardManager l_Board = Play(11, CardManager.Avatar.Hawk);
		for (int i = 0; i < 30 && !Enumerable.Range(0, l_Board.LevelLength).Any(t => l_Board.GetFirefly(t)); i++)
		{
			l_Board.SpawnRandomFirefly();
		}
		Assert.Contains(Enumerable.Range(0, l_Board.LevelLength), t => l_Board.GetFirefly(t));
		CardManager.Instance.AddEnergyToCards(20);
		GameHost.Execute("tap Debugg");
		Assert.DoesNotContain(Enumerable.Range(0, l_Board.LevelLength), t => l_Board.GetFirefly(t));
	}

	[Fact]
	public void SenseiPunch_WithoutStockOffersToBuy_WithStockClearsTheTileAndUsesOne()
	{
		Play(1, CardManager.Avatar.Fox);
		Assert.Contains("popup BuySenseiPopup", GameHost.Execute("tap SenseiPunch"));
		GameHost.Execute("tap Button_Ok");
		ProgressionManager.Instance.m_SenseiPunchInv = 2;
		TileInfo[] l_Before = Tiles();
		GameHost.Execute("tap SenseiPunch");
		string l_Screen = GameHost.Execute("touch 24");
		Assert.NotSame(l_Before[24], Tiles()[24]);
		Assert.Equal(1, ProgressionManager.Instance.m_SenseiPunchInv);
		Assert.Contains("[SenseiPunch stock 1]", l_Screen);
	}
	#endregion

	#region Energy rules
	[Fact]
	public void AddEnergy_CapsAtTheCost_AndFiresReadyOnce()
	{
		Play(1, CardManager.Avatar.Fox);
		BaseCard l_Card = Card("Teleport");
		CardManager.Instance.AddEnergyToCards(l_Card.m_EnergyCost - 1);
		Assert.False(l_Card.m_ReachedFull);
		CardManager.Instance.AddEnergyToCards(5);
		Assert.Equal(l_Card.m_EnergyCost, l_Card.m_CurrentEnergy);
		Assert.Equal("Acquired", l_Card.m_FXAvailableAbilites.m_PackedSprite.CurrentAnimName);
		GameHost.Execute("tap Teleport");
		CardManager.Instance.AddEnergyToCards(5);
		Assert.Equal(l_Card.m_EnergyCost, l_Card.m_CurrentEnergy);
		Assert.True(l_Card.m_CardIsActivated);
		Assert.Equal("Selected", l_Card.m_FXAvailableAbilites.m_PackedSprite.CurrentAnimName);
	}

	[Fact]
	public void TappingAnActiveCardAgain_CancelsItsAction()
	{
		GameBoardManager l_Board = Play(1, CardManager.Avatar.Fox);
		CardManager.Instance.AddEnergyToCards(20);
		GameHost.Execute("tap Teleport");
		GameHost.Execute("touch 0");
		GameHost.Execute("tap Teleport");
		Assert.Equal(CardManager.Card.None, l_Board.PlayerAction);
		Assert.Null(l_Board.m_ToTeleport);
		Assert.Equal(10, Card("Teleport").m_CurrentEnergy);
	}

	[Fact]
	public void OnClick_OutsideGridInput_DoesNothing()
	{
		GameBoardManager l_Board = Play(1, CardManager.Avatar.Fox);
		CardManager.Instance.AddEnergyToCards(20);
		GameHost.Execute("key W");
		Assert.NotEqual(GameBoardManager.States.GridInput, l_Board.CurrentState);
		Card("Meditate").OnClick();
		Assert.False(Card("Meditate").m_CardIsActivated);
	}
	#endregion
}
