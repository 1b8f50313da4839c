/*
 * Runs when a level is won. It stops the timer, resets the combo, plays the win animation and may
 * report a speed or move-count achievement. It then either fires one randomly chosen boosted tile
 * through the board's shared queues or, when no boosted tile is left, starts the avatar on the
 * hack route and makes the route glow.
 */
using System.Linq;
using UnityEngine;

public class GridWinner : State {
	
	private GameBoardManager m_GameBoard = null;
	
	private Fabric.TimelineComponent.TimelineParameter m_Path01;
	
	// -----------------------------------
	// PRIVATE METHODS
	// -----------------------------------
	private void Awake() {
		m_GameBoard = GetComponent<GameBoardManager>();
	}
	
	private void OnDestroy () {
		// Stops any coroutine this component is running once its object is destroyed.
		StopAllCoroutines ();
	}
	
	// -----------------------------------
	// PUBLIC METHODS
	// -----------------------------------
	public override void Enter() {
		
		base.Enter();

		m_GameBoard.StopTimer();

		ComboManager.Instance.ResetCombo();
		
		m_GameBoard.m_Avatar.PlayAnimLevelWon();
		
		//
		// ACHIEVEMENT CHECK:
		//
		if( GameBoardManager.Instance.GetGameMode == GameBoardManager.GameMode.MoveLimit )
		{
			// In move-limit mode, winning in five moves or fewer reports the LESS_THAN_5_MOVES
			// achievement.
			if( m_GameBoard.UsedMoves <= 5 )
			{
				Debug.Log("GridWinner unlocking minimalism");
				QuantityBasedStruct qStruct = new QuantityBasedStruct(	AchievementConfig.ITEM.LESS_THAN_5_MOVES, 1000	);
				AchievementManager.Instance.Notify( AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, qStruct );
			}
		}
		else
		{
			// In other modes, the achievement is reported when the board Timer reads 1 or less at
			// the moment of winning.
			if( m_GameBoard.Timer <= 1f )
			{
				QuantityBasedStruct qStruct = new QuantityBasedStruct(	AchievementConfig.ITEM.LESS_THAN_1_SEC, 1000	);
				AchievementManager.Instance.Notify( AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, qStruct );
			}
		}
		
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_hack);
		
		// The hack route is shown only when no boosted tile remains to be fired.
		if (PlayBoostedPieces() == false) {
			m_GameBoard.m_Avatar.InitFollowHackRoute();
			
			AppearRoute ();
		}
	}
	
	private void AppearRoute()
	{
		System.Collections.Generic.List<int>route = m_GameBoard.GetHackRoute;
		
		foreach (int pieceId in route )
		{
			m_GameBoard.PlayGlowHackRoute (pieceId);
		}
		
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_path02);
	}
	
	public override void Exit() {
		base.Exit();
	}

	/// <summary>
	/// Picks one boosted tile uniformly at random, sets the combo to 1 and queues its power,
	/// returning false when the board has no boost. A DeletionChip clears its row or column at even
	/// odds through GridMatcher, which must be on the same GameObject.
	/// </summary>
	public bool PlayBoostedPieces() {
		
		System.Collections.Generic.List<int> pRandomPart = new System.Collections.Generic.List<int>();
		for (int i=0; i<m_GameBoard.LevelLength; ++i)
		{
			TileBoost.TilePower power = m_GameBoard.GetTileBoost(i);
			if (power != TileBoost.TilePower.None)
				pRandomPart.Add(i);
		}



		if (pRandomPart.Count != 0) {
			ComboManager.Instance.m_CurrentCombo = 1;
			object SupInfo = null;
			int RandomTile = pRandomPart.ElementAt<int>(Random.Range(0, pRandomPart.Count));
			TileBoost.TilePower rPower = m_GameBoard.GetTileBoost(RandomTile);
			if (rPower == TileBoost.TilePower.DeletionChip) {
				GridMatcher kGridMatcher = GetComponent<GridMatcher>();
				if (Random.Range(0, 2) == 0)
					kGridMatcher.ClearRow(RandomTile);	
				else
					kGridMatcher.ClearColumn(RandomTile);	
				
			} else if (rPower == TileBoost.TilePower.FireBomb) {
				SupInfo = 1;
				m_GameBoard.m_PowerToPlay.Add(RandomTile, new TileBoost(rPower, SupInfo));
				
				m_GameBoard.m_PiecesToRemove.Add(RandomTile);
			} else {
				m_GameBoard.m_PowerToPlay.Add(RandomTile, new TileBoost(rPower, SupInfo));
				m_GameBoard.m_PiecesToRemove.Add(RandomTile);

			}
			return true;
		} else {
			return false;
		}
	}
}
