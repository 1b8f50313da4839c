/*
 * Shows the level's hack route tile by tile and then hides it, driven by a timer in Update. The
 * state steps from Appear, which reveals one tile every 0.1 s while a timeline parameter on the
 * path sound tracks progress, to Stay, which waits one second, to Remove, which hides the route
 * and after 0.5 s sets m_HackRouteAppearsDone. The board timer is started on exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridHackRouteAppears : State
{
	public enum RouteState
	{
		Appear,
		Stay,
		Remove
	}

	private GameBoardManager m_GameBoard;

	/// <summary>
	/// The board's route tiles, revealed in list order.
	/// </summary>
	private List<int> m_HackRouteRef;

	private float m_Timer;

	private int m_TileIndexToAppear;

	private int m_TileToAppear;

	private GridHackRouteAppears.RouteState m_RouteState;

	/// <summary>
	/// Timeline parameter on the path sound's object; when no audio object is found it is not set,
	/// and progress is not reported.
	/// </summary>
	private Fabric.TimelineComponent.TimelineParameter m_Path01;

	private void Awake()
	{
		this.m_GameBoard = base.GetComponent<GameBoardManager>();
	}

	public override void Enter()
	{
		base.Enter();
		this.m_HackRouteRef = this.m_GameBoard.GetHackRoute;
		this.m_Timer = 0f;
		this.m_TileIndexToAppear = 0;
		this.m_RouteState = GridHackRouteAppears.RouteState.Appear;
		this.m_GameBoard.m_Avatar.PlayShowHackRoute();
		FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_path01);
		GameObject audioGameObject = FabricManagerExt.Instance.GetAudioGameObject(FabricManagerExt.SoundEvent.ui_tz_path01);
		if (audioGameObject != null)
		{
			this.m_Path01 = audioGameObject.GetComponent<Fabric.TimelineComponent.TimelineParameter>();
		}
	}

	public override void Exit()
	{
		base.Exit();
		this.m_GameBoard.StartTimer();
	}

	private void AppearRoute()
	{
		if (this.m_TileIndexToAppear < this.m_HackRouteRef.Count)
		{
			if (this.m_Path01 != null)
			{
				// Adding 0f forces float division, so a route of four tiles sends 0, 0.25, 0.5 and
				// 0.75.
				this.m_Path01.SetValue((this.m_TileIndexToAppear + 0f) / this.m_HackRouteRef.Count);
			}
			this.m_TileToAppear = this.m_HackRouteRef[this.m_TileIndexToAppear];
			this.m_GameBoard.PlayShowHackRoute(this.m_TileToAppear);
			this.m_TileIndexToAppear++;
			// The path sound stops as the last tile appears; the switch to Stay comes one tick
			// later, 0.1 s on.
			if (this.m_TileIndexToAppear == this.m_HackRouteRef.Count)
			{
				FabricManagerExt.Instance.StopSFX_2D(FabricManagerExt.SoundEvent.ui_tz_path01);
			}
		}
		else
		{
			this.m_RouteState = GridHackRouteAppears.RouteState.Stay;
		}
	}

	private void RemoveRoute()
	{
		this.m_RouteState = GridHackRouteAppears.RouteState.Remove;
		for (int i = 0; i < this.m_HackRouteRef.Count; i++)
		{
			this.m_GameBoard.PlayHideHackRoute(this.m_HackRouteRef[i]);
		}
		this.m_GameBoard.SetHackRouteStrokeTile();
	}

	public void Update()
	{
		this.m_Timer += Time.deltaTime;
		switch (this.m_RouteState)
		{
		case GridHackRouteAppears.RouteState.Appear:
			if (this.m_Timer >= 0.1f)
			{
				this.m_Timer = 0f;
				this.AppearRoute();
			}
			break;
		case GridHackRouteAppears.RouteState.Stay:
			if (this.m_Timer >= 1f)
			{
				FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_path02);
				this.m_Timer = 0f;
				this.RemoveRoute();
			}
			break;
		case GridHackRouteAppears.RouteState.Remove:
			if (this.m_Timer >= 0.5f)
			{
				this.m_Timer = 0f;
				// The flag is set again every 0.5 s for as long as the state stays active.
				this.m_GameBoard.m_HackRouteAppearsDone = true;
			}
			break;
		}
	}
}
