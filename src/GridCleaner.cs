/*
 * On entering this state, asks the board component on the same object to clean the grid.
 */
using UnityEngine;

public class GridCleaner : State
{
	private GameBoardManager m_GameBoard;

	private void Awake()
	{
		this.m_GameBoard = base.GetComponent<GameBoardManager>();
	}

	public override void Enter()
	{
		base.Enter();
		this.m_GameBoard.CleanGrid();
	}

	public override void Exit()
	{
		base.Exit();
	}
}
