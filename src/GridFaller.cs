/*
 * Drops tiles in waves and reports when the board has settled. Update starts a new wave only after
 * each fall from the previous wave has reported back through OnTileMoveDone, which Enter
 * subscribes and Exit unsubscribes; each landed tile is added to m_MatchingPieces. When a scan
 * moves nothing, m_FallingEnd is set. Enter also plays one fall sound per screen column that holds
 * a falling tile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridFaller : State
{
	private GameBoardManager m_GameBoard;

	/// <summary>
	/// Falls started in the current wave; Update starts another wave only when this equals
	/// m_TileFalled.
	/// </summary>
	private int m_TileToFall;

	private int m_TileFalled;

	private List<int> m_TilesMoved = new List<int>();

	private void Awake()
	{
		this.m_GameBoard = base.GetComponent<GameBoardManager>();
	}

	public override void Enter()
	{
		base.Enter();
		this.m_TileToFall = 0;
		this.m_TileFalled = 0;
		this.m_GameBoard.m_FallingEnd = false;
		this.m_GameBoard.OnTileMoveDone += new Action<int>(this.OnTileFallDone);
		this.PlaySFX();
	}

	public override void Exit()
	{
		base.Exit();
		this.m_TileToFall = 0;
		this.m_TileFalled = 0;
		this.m_GameBoard.m_FallingEnd = false;
		// A new delegate for the same method and target compares equal, so this removes the
		// handler added in Enter.
		this.m_GameBoard.OnTileMoveDone -= new Action<int>(this.OnTileFallDone);
		// On exit, cells holding a tile with a power are unlocked again.
		foreach (GridInfo gridInfo in this.m_GameBoard.CurrentLevelInfo.m_GridInfos)
		{
			if (gridInfo.m_CurrentTile != null && gridInfo.m_CurrentTile.m_Power != TileBoost.TilePower.None)
			{
				gridInfo.m_Locked = false;
			}
		}
	}

	private void Update()
	{
		// Example: a wave that moves three tiles sets m_TileToFall to 3, and Update waits until
		// three callbacks raise m_TileFalled to 3; both are then zeroed and the next scan runs.
		if (this.m_TileToFall == this.m_TileFalled)
		{
			this.m_TileToFall = (this.m_TileFalled = 0);
			for (int i = this.m_GameBoard.LevelLength - 1; i >= 0; i--)
			{
				if (this.m_GameBoard.FallTile(i))
				{
					this.m_TilesMoved.Add(i);
					this.m_TileToFall++;
				}
			}
			// No tile could fall, so the board has settled.
			if (this.m_TileToFall == 0)
			{
				this.m_GameBoard.m_FallingEnd = true;
				this.m_GameBoard.m_FirstGeneration = false;
			}
			else
			{
				this.m_GameBoard.ClearPossibility(this.m_TilesMoved);
				this.m_TilesMoved.Clear();
			}
		}
	}

	private void PlaySFX()
	{
		List<float> fallingColumnsX = new List<float>();
		// Columns are told apart by the x of each falling tile's position, so each distinct x gets
		// one sound.
		for (int i = this.m_GameBoard.LevelLength - 1; i >= 0; i--)
		{
			if (this.m_GameBoard.FallTile(i))
			{
				Vector3 tilePosition = this.m_GameBoard.GetTilePosition(i, 0f);
				if (!fallingColumnsX.Contains(tilePosition.x))
				{
					fallingColumnsX.Add(tilePosition.x);
				}
			}
		}
		for (int j = 0; j < fallingColumnsX.Count; j++)
		{
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pi_tz_fall_many);
		}
	}

	private void OnTileFallDone(int i_Tile)
	{
		// Landed tiles are queued for match checking.
		this.m_GameBoard.m_MatchingPieces.Add(i_Tile);
		this.m_TileFalled++;
	}
}
