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
		while (this.m_GameBoard.m_PowerToPlay.Count > 0)
		{
			Dictionary<int, TileBoost> dictionary = new Dictionary<int, TileBoost>(this.m_GameBoard.m_PowerToPlay);
			this.m_GameBoard.m_PowerToPlay.Clear();
			foreach (KeyValuePair<int, TileBoost> current in dictionary)
			{
				switch (current.Value.m_PowerToPlay)
				{
				case TileBoost.TilePower.DeletionChip:
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_deletion);
					foreach (int current2 in (List<int>)current.Value.m_SupInfo)
					{
						this.m_GameBoard.ForceHackRoute(current2, GridInfo.GridType.TodoNormal);
						FXManager.Instance.ShowDeletionTile(GameBoardManager.Instance.GetTilePosition(current2, -1f));
					}
					break;
				case TileBoost.TilePower.StallGem:
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_stall);
					this.m_GameBoard.RefillTimeOrMoves();
					break;
				case TileBoost.TilePower.FireBomb:
				{
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_firebomb);
					FXManager.Instance.ShowBombTile(GameBoardManager.Instance.GetTilePosition(current.Key, -1f));
					List<int> radiusNeighbours = this.m_GameBoard.GetRadiusNeighbours(current.Key, (int)current.Value.m_SupInfo);
					foreach (int current3 in radiusNeighbours)
					{
						TileBoost.TilePower tileBoost = this.m_GameBoard.GetTileBoost(current3);
						if (!this.m_GameBoard.m_PiecesToRemove.Contains(current3) && tileBoost != TileBoost.TilePower.None)
						{
							object supInfo = null;
							switch (tileBoost)
							{
							case TileBoost.TilePower.FireBomb:
								supInfo = 1;
								break;
							case TileBoost.TilePower.DeletionChip:
								supInfo = new List<int>(radiusNeighbours);
								break;
							}
							this.m_GameBoard.m_PowerToPlay.Add(current3, new TileBoost(tileBoost, supInfo));
						}
						ComboManager.Instance.AddScore(GridMatcher.MatchType.None, current3);
						this.m_GameBoard.m_PiecesToRemove.Add(current3);
					}
					break;
				}
				case TileBoost.TilePower.ColorMagnet:
				{
					FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.bp_tz_color);
					List<int> allColored = this.m_GameBoard.GetAllColored(this.m_GameBoard.GetTileColor(current.Key));
					foreach (int current4 in allColored)
					{
						TileBoost.TilePower tileBoost2 = this.m_GameBoard.GetTileBoost(current4);
						if (!this.m_GameBoard.m_PiecesToRemove.Contains(current4) && tileBoost2 != TileBoost.TilePower.None)
						{
							object supInfo2 = null;
							switch (tileBoost2)
							{
							case TileBoost.TilePower.FireBomb:
								supInfo2 = 1;
								break;
							case TileBoost.TilePower.DeletionChip:
								supInfo2 = new List<int>(allColored);
								break;
							}
							this.m_GameBoard.m_PowerToPlay.Add(current4, new TileBoost(tileBoost2, supInfo2));
						}
						ComboManager.Instance.AddScore(GridMatcher.MatchType.None, current4);
						this.m_GameBoard.m_PiecesToRemove.Add(current4);
					}
					break;
				}
				}
			}
		}
		foreach (KeyValuePair<int, TileBoost.TilePower> current5 in this.m_GameBoard.m_TileToBoost)
		{
			this.m_GameBoard.BoostTile(current5.Key, current5.Value);
		}
		this.m_GameBoard.m_TileToBoost.Clear();
		CardManager.Card l_LastAction = this.m_GameBoard.oLastAction;
		foreach (int current6 in this.m_GameBoard.m_PiecesToRemove)
		{
			FXManager.Instance.ShowTileDestroyed(GameBoardManager.Instance.GetTilePosition(current6, -1f), GameBoardManager.Instance.GetTileColor(current6));
			this.m_GameBoard.DestroyTile(current6);
			if (this.m_GameBoard.m_CardUsed && l_LastAction != CardManager.Card.SenseiPunch)
			{
				FXManager.Instance.ShowActivatePower(GameBoardManager.Instance.GetTilePosition(current6, -1f));
			}
			else if (this.m_GameBoard.m_CardUsed)
			{
				FXManager.Instance.ShowSenseiPunch(GameBoardManager.Instance.GetTilePosition(current6, -1f));
			}
			this.m_GameBoard.oLastAction = CardManager.Card.None;
		}
		this.m_GameBoard.m_PiecesToRemove = new List<int>();
		this.m_GameBoard.m_CardUsed = false;
		this.m_GameBoard.m_CardMaster = false;
	}

	public override void Exit()
	{
		base.Exit();
	}
}
