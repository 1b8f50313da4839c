/*
 * Resolves queued tile powers and then clears the tiles they hit. Enter drains the board's
 * m_PowerToPlay in passes: bombs and colour magnets add each tile they hit to m_PiecesToRemove and
 * queue any boosted tile among them as a new power, so chains run until a pass queues nothing.
 * Pending boosts from m_TileToBoost are then applied, each tile in m_PiecesToRemove is destroyed
 * with its effect, and the removal list and card flags are reset for the next move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridExploser : State
{
	private GameBoardManager m_GameBoard;

	private void Awake()
	{
		this.m_GameBoard = base.GetComponent<GameBoardManager>();
	}

	public override void Enter()
	{
		base.Enter();
		// Each pass works on a copy and clears the live dictionary first, so powers set off during
		// the pass land in the emptied dictionary and run in the next pass instead of changing the
		// collection being enumerated.
		while (this.m_GameBoard.m_PowerToPlay.Count > 0)
		{
			Dictionary<int, TileBoost> powersToPlay = new Dictionary<int, TileBoost>(this.m_GameBoard.m_PowerToPlay);
			this.m_GameBoard.m_PowerToPlay.Clear();
			foreach (KeyValuePair<int, TileBoost> powerToPlay in powersToPlay)
			{
				switch (powerToPlay.Value.m_PowerToPlay)
				{
				case TileBoost.TilePower.DeletionChip:
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_deletion);
					foreach (int clearedTile in (List<int>)powerToPlay.Value.m_SupInfo)
					{
						this.m_GameBoard.ForceHackRoute(clearedTile, GridInfo.GridType.TodoNormal);
						FXManager.Instance.ShowDeletionTile(GameBoardManager.Instance.GetTilePosition(clearedTile, GameBoardManager.ZFXPosition));
					}
					break;
				case TileBoost.TilePower.StallGem:
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_stall);
					this.m_GameBoard.RefillTimeOrMoves();
					break;
				case TileBoost.TilePower.FireBomb:
				{
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_firebomb);
					FXManager.Instance.ShowBombTile(GameBoardManager.Instance.GetTilePosition(powerToPlay.Key, GameBoardManager.ZFXPosition));
					// For a fire bomb, m_SupInfo holds the radius as a boxed int; a bomb set off
					// by another power gets radius 1.
					List<int> radiusNeighbours = this.m_GameBoard.GetRadiusNeighbours(powerToPlay.Key, (int)powerToPlay.Value.m_SupInfo);
					foreach (int neighbour in radiusNeighbours)
					{
						TileBoost.TilePower tileBoost = this.m_GameBoard.GetTileBoost(neighbour);
						// A tile already in m_PiecesToRemove is not queued again, and each hit
						// tile is added there just below, so a boosted tile fires once and the
						// chain ends; stall gems and colour magnets are queued with null
						// m_SupInfo.
						if (!this.m_GameBoard.m_PiecesToRemove.Contains(neighbour) && tileBoost != TileBoost.TilePower.None)
						{
							object supInfo = null;
							switch (tileBoost)
							{
							case TileBoost.TilePower.FireBomb:
								supInfo = 1;
								break;
							case TileBoost.TilePower.DeletionChip:
								// A chained deletion chip gets its own copy of the bomb's
								// neighbour list, so it later acts on those same tiles.
								supInfo = new List<int>(radiusNeighbours);
								break;
							}
							this.m_GameBoard.m_PowerToPlay.Add(neighbour, new TileBoost(tileBoost, supInfo));
						}
						ComboManager.Instance.AddScore(GridMatcher.MatchType.None, neighbour);
						this.m_GameBoard.m_PiecesToRemove.Add(neighbour);
					}
					break;
				}
				case TileBoost.TilePower.ColorMagnet:
				{
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_color);
					// A colour magnet collects the tiles sharing the magnet tile's colour and
					// treats them like bomb neighbours.
					List<int> allColored = this.m_GameBoard.GetAllColored(this.m_GameBoard.GetTileColor(powerToPlay.Key));
					foreach (int coloredTile in allColored)
					{
						TileBoost.TilePower tileBoost = this.m_GameBoard.GetTileBoost(coloredTile);
						if (!this.m_GameBoard.m_PiecesToRemove.Contains(coloredTile) && tileBoost != TileBoost.TilePower.None)
						{
							object supInfo = null;
							switch (tileBoost)
							{
							case TileBoost.TilePower.FireBomb:
								supInfo = 1;
								break;
							case TileBoost.TilePower.DeletionChip:
								supInfo = new List<int>(allColored);
								break;
							}
							this.m_GameBoard.m_PowerToPlay.Add(coloredTile, new TileBoost(tileBoost, supInfo));
						}
						ComboManager.Instance.AddScore(GridMatcher.MatchType.None, coloredTile);
						this.m_GameBoard.m_PiecesToRemove.Add(coloredTile);
					}
					break;
				}
				}
			}
		}
		// Boosts recorded elsewhere, such as by the LevelUp card in GridInput, are applied only
		// after all powers have resolved.
		foreach (KeyValuePair<int, TileBoost.TilePower> tileToBoost in this.m_GameBoard.m_TileToBoost)
		{
			this.m_GameBoard.BoostTile(tileToBoost.Key, tileToBoost.Value);
		}
		this.m_GameBoard.m_TileToBoost.Clear();
		// Read once before the loop because oLastAction is reset to None while the first tile is
		// handled; without this copy, tiles after the first would show the activate-power effect
		// even after a SenseiPunch.
		CardManager.Card l_LastAction = this.m_GameBoard.oLastAction;
		foreach (int pieceToRemove in this.m_GameBoard.m_PiecesToRemove)
		{
			FXManager.Instance.ShowTileDestroyed(GameBoardManager.Instance.GetTilePosition(pieceToRemove, GameBoardManager.ZFXPosition), GameBoardManager.Instance.GetTileColor(pieceToRemove));
			this.m_GameBoard.DestroyTile(pieceToRemove);
			// With a card used, tiles show the SenseiPunch effect when that was the last action
			// and the activate-power effect otherwise; with no card used, neither effect shows.
			if (this.m_GameBoard.m_CardUsed && l_LastAction != CardManager.Card.SenseiPunch)
			{
				FXManager.Instance.ShowActivatePower(GameBoardManager.Instance.GetTilePosition(pieceToRemove, GameBoardManager.ZFXPosition));
			}
			else if (this.m_GameBoard.m_CardUsed)
			{
				FXManager.Instance.ShowSenseiPunch(GameBoardManager.Instance.GetTilePosition(pieceToRemove, GameBoardManager.ZFXPosition));
			}
			this.m_GameBoard.oLastAction = CardManager.Card.None;
		}
		this.m_GameBoard.m_PiecesToRemove = new List<int>();
		// Card flags are reset so the next move starts without card effects.
		this.m_GameBoard.m_CardUsed = false;
		this.m_GameBoard.m_CardMaster = false;
	}

	public override void Exit()
	{
		base.Exit();
	}
}
