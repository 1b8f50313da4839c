/*
 * Turns pointer input into a board move while no move is engaged. A press picks the tile under the
 * pointer; a release or tap applies the selected card to that tile; a drag longer than half a tile
 * swaps it with its neighbour in the drag direction. A move records the touched positions in
 * m_MatchingPieces and sets m_MoveEngaged, after which input and the hint timer stop until the
 * state is entered again. After eight seconds without a move the chosen hint tiles are shown; the
 * hint is rechosen on entry and whenever a card is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridInput : State
{
	private GameBoardManager m_GameBoard;

	private TileInfo m_CurrentTile;

	private bool m_MoveEngaged;

	private bool m_lockedTile;

	private float m_Timer;

	/// <summary>
	/// Seconds without a move before the hint shows; the timer restarts after each hint.
	/// </summary>
	private float m_TimeForHint = 8f;

	/// <summary>
	/// Kept across entries, so tutorials are requested only on the first entry.
	/// </summary>
	private bool m_HasGameStarted;

	private List<int> m_SelectedHint = new List<int>();

	private void Awake()
	{
		this.m_GameBoard = base.GetComponent<GameBoardManager>();
	}

	public override void Enter()
	{
		base.Enter();
		this.m_GameBoard.m_HackClearedInOneShot = 0;
		Messenger.AddListener("OnCardUsed", new Callback(this.UpdateHint));
		this.m_MoveEngaged = false;
		ComboManager.Instance.ResetCombo();
		UIManager.instance.SetNonUIHitDelegate(new UIManager.PointerInfoDelegate(this.OnPlayerInput));
		this.m_Timer = 0f;
		this.UpdateHint();
		this.StartGame();
	}

	public override void Exit()
	{
		base.Exit();
		UIManager.instance.RemoveNonUIHitDelegate(new UIManager.PointerInfoDelegate(this.OnPlayerInput));
		Messenger.RemoveListener("OnCardUsed", new Callback(this.UpdateHint));
		GameBoardManager.Instance.m_NonActionCardWasUsed = false;
	}

	private void Update()
	{
		if (!this.m_MoveEngaged)
		{
			this.m_Timer += Time.deltaTime;
			if (this.m_Timer >= this.m_TimeForHint)
			{
				this.m_Timer = 0f;
				foreach (int hintTile in this.m_SelectedHint)
				{
					this.m_GameBoard.ShowHint(hintTile);
				}
				FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_hint);
				GameBoardManager.Instance.m_Avatar.PlayAnimBoring();
			}
		}
	}

	public void UpdateHint()
	{
		// Random.Range with int bounds excludes the upper one, so any entry of m_PossibilityMatch
		// can be picked.
		this.m_SelectedHint = this.m_GameBoard.m_PossibilityMatch[UnityEngine.Random.Range(0, this.m_GameBoard.m_PossibilityMatch.Count)].m_MatchingTiles;
	}

	private void OnPlayerInput(POINTER_INFO ptr)
	{
		if (this.m_MoveEngaged)
		{
			return;
		}
		switch (ptr.evt)
		{
		case POINTER_INFO.INPUT_EVENT.PRESS:
			// The hit collider may carry no TileInfo, in which case later events for this gesture
			// do nothing.
			this.m_CurrentTile = ptr.hitInfo.collider.gameObject.GetComponent<TileInfo>();
			if (this.m_CurrentTile != null)
			{
				// The lock is read at press time: a locked tile gets no press animation and cannot
				// be dragged, but a release still applies card actions to it.
				this.m_lockedTile = this.m_GameBoard.IsLocked(this.m_CurrentTile.m_Position);
				if (!this.m_lockedTile)
				{
					this.m_CurrentTile.PlayPressAnim();
				}
			}
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE:
		case POINTER_INFO.INPUT_EVENT.TAP:
		case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			if (this.m_CurrentTile != null)
			{
				// Cards with no case here leave the board alone; the pressed tile is still cleared
				// below.
				switch (this.m_GameBoard.PlayerAction)
				{
				case CardManager.Card.FirePunch:
				case CardManager.Card.MonkeyStrike:
				case CardManager.Card.BatchDelete:
				case CardManager.Card.SenseiPunch:
					// These cards queue only the tapped tile, with m_ReverseMoveIfNoMatch set as
					// for a swap.
					this.m_GameBoard.m_MatchingPieces.Add(this.m_CurrentTile.m_Position);
					this.m_GameBoard.m_ReverseMoveIfNoMatch = true;
					this.m_MoveEngaged = true;
					break;
				case CardManager.Card.Teleport:
					// Teleport takes two taps: the first stores the tile and shows a prompt, the
					// second swaps the stored tile with the tapped one and queues both.
					if (this.m_GameBoard.m_ToTeleport == null)
					{
						this.m_GameBoard.m_ToTeleport = this.m_CurrentTile;
						CardManager.Instance.ShowTextEffect(LocalizationManager.Instance.GetString("id_InGame_Teleport2"));
					}
					else
					{
						this.m_GameBoard.SwapTiles(this.m_GameBoard.m_ToTeleport.m_Position, this.m_CurrentTile.m_Position);
						this.m_GameBoard.m_MatchingPieces.Add(this.m_CurrentTile.m_Position);
						this.m_GameBoard.m_MatchingPieces.Add(this.m_GameBoard.m_ToTeleport.m_Position);
						this.m_GameBoard.m_ToTeleport = null;
						this.m_GameBoard.m_ReverseMoveIfNoMatch = false;
						this.m_MoveEngaged = true;
						this.m_GameBoard.OneShotActionDone();
					}
					break;
				case CardManager.Card.Crush:
					this.m_GameBoard.m_MatchingPieces.Add(this.m_CurrentTile.m_Position);
					this.m_GameBoard.m_ReverseMoveIfNoMatch = false;
					this.m_MoveEngaged = true;
					break;
				case CardManager.Card.Growth:
				{
					// Growth recolours five random tiles to the tapped tile's colour; candidates
					// are tiles of another colour, leaving out TileColor.Count, and each pick is
					// removed from the list so no tile is picked twice.
					List<int> recolorCandidates = new List<int>();
					TileInfo.TileColor tileColor = this.m_GameBoard.GetTileColor(this.m_CurrentTile.m_Position);
					for (int i = 0; i < this.m_GameBoard.LevelLength; i++)
					{
						TileInfo.TileColor candidateColor = this.m_GameBoard.GetTileColor(i);
						if (candidateColor != tileColor && candidateColor != TileInfo.TileColor.Count)
						{
							recolorCandidates.Add(i);
						}
					}
					for (int j = 0; j < 5; j++)
					{
						int index = UnityEngine.Random.Range(0, recolorCandidates.Count);
						int recoloredTile = recolorCandidates[index];
						recolorCandidates.RemoveAt(index);
						this.m_GameBoard.ChangeTileColor(recoloredTile, tileColor);
						this.m_GameBoard.m_MatchingPieces.Add(recoloredTile);
					}
					this.m_GameBoard.m_ReverseMoveIfNoMatch = false;
					this.m_MoveEngaged = true;
					this.m_GameBoard.OneShotActionDone();
					break;
				}
				case CardManager.Card.LevelUp:
					// Range(1, 5) yields 1 to 4, cast to a TilePower; the boost is only recorded
					// here and applied by the exploder state, and no move is engaged, so input
					// stays open.
					this.m_GameBoard.m_TileToBoost.Add(this.m_CurrentTile.m_Position, (TileBoost.TilePower)UnityEngine.Random.Range(1, 5));
					this.m_GameBoard.OneShotActionDone();
					break;
				}
			}
			// Cleared on each release so the next gesture needs a fresh press.
			this.m_CurrentTile = null;
			break;
		case POINTER_INFO.INPUT_EVENT.DRAG:
			if (!(this.m_CurrentTile == null) && !this.m_lockedTile)
			{
				Vector3 pointerWorldPos = ptr.camera.ScreenToWorldPoint(ptr.devicePos);
				Vector3 originWorldPos = ptr.camera.ScreenToWorldPoint(ptr.origPos);
				// Squared lengths avoid a square root: the drag must exceed half a tile width, so
				// with TileX 1 it needs more than 0.5 world units.
				if ((pointerWorldPos - originWorldPos).sqrMagnitude > this.m_GameBoard.TileX * this.m_GameBoard.TileX / 4f)
				{
					int position = this.m_CurrentTile.m_Position;
					int targetPosition = -1;
					// Within 45° of up is an upward swipe, beyond 135° a downward one, and
					// anything else is horizontal.
					float angle = Vector3.Angle(Vector3.up, ptr.inputDelta);
					if (angle < 45f)
					{
						// Moving up subtracts one row; a result below zero is rejected by the
						// check further down.
						targetPosition = position - this.m_GameBoard.LevelWidth;
						GameBoardManager.Instance.m_SwipeDir = GameBoardManager.SwipeDir.Vertical;
					}
					else if (angle > 135f)
					{
						targetPosition = position + this.m_GameBoard.LevelWidth;
						if (targetPosition >= this.m_GameBoard.LevelLength)
						{
							targetPosition = -1;
						}
						GameBoardManager.Instance.m_SwipeDir = GameBoardManager.SwipeDir.Vertical;
					}
					else
					{
						GameBoardManager.Instance.m_SwipeDir = GameBoardManager.SwipeDir.Horizontal;
						float horizontalDelta = Vector3.Dot(Vector3.right, ptr.inputDelta);
						if (horizontalDelta > 0f)
						{
							targetPosition = position + 1;
							// Stepping right from the last column would wrap to the next row: with
							// LevelWidth 8, position 7 gives 8, and 8 % 8 == 0, so it is rejected.
							if (targetPosition % this.m_GameBoard.LevelWidth == 0)
							{
								targetPosition = -1;
							}
						}
						else
						{
							targetPosition = position - 1;
							// Stepping left from column 0 would wrap back a row: position 8 gives
							// 7, and 7 % 8 == 7, so it is rejected; position 0 gives -1, which
							// C#'s sign-keeping % leaves at -1, so the >= 0 check rejects it.
							if (targetPosition % this.m_GameBoard.LevelWidth == this.m_GameBoard.LevelWidth - 1)
							{
								targetPosition = -1;
							}
						}
					}
					// Once a valid unlocked target is found the tile is released whether or not
					// the swap succeeds, so one drag tries at most one swap; an invalid target
					// keeps the tile for further dragging.
					if (targetPosition >= 0 && !this.m_GameBoard.IsLocked(targetPosition))
					{
						if (this.m_GameBoard.SwapTiles(position, targetPosition))
						{
							this.m_GameBoard.m_MatchingPieces.Add(position);
							this.m_GameBoard.m_MatchingPieces.Add(targetPosition);
							this.m_GameBoard.m_ReverseMoveIfNoMatch = true;
							this.m_MoveEngaged = true;
						}
						this.m_CurrentTile = null;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Tutorials are requested by level number and by level features such as encrypted tiles,
	/// fireflies and time limits.
	/// </summary>
	private void StartGame()
	{
		if (!this.m_HasGameStarted)
		{
			TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoMatch);
			TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoHack);
			TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoMove);
			if (this.m_GameBoard.m_CurrentLevel == 2)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoPower);
			}
			if (this.m_GameBoard.m_CurrentLevel == 3)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoSpecial);
			}
			if (this.m_GameBoard.m_CurrentLevel == 5)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoSensei1);
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoSensei2);
			}
			if (this.m_GameBoard.m_CurrentLevel == 11)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoWarriors);
			}
			if (this.m_GameBoard.LevelHasDecryptedTile)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoEncryption2);
			}
			if (this.m_GameBoard.LevelHasDecrypted2Tile)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoEncryption3);
			}
			if (this.m_GameBoard.CurrentLevelInfo.m_FireflyPercentage > 0f)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoFireflies);
			}
			if (this.m_GameBoard.CurrentLevelInfo.m_TimeLimit > 0)
			{
				TutorialManager.Instance.ShowTutorial(TutorialManager.TYPE.TutoTime);
			}
			this.m_HasGameStarted = true;
		}
	}
}
