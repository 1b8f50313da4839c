using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's avatar on the board (prefabs Gameboard/Avatar_<CardManager.Avatar>): plays its moods as
/// sprite animations and, when the level is won, walks the hack route tile by tile, then shows the result.
/// </summary>
public class Avatar : MonoBehaviour
{
	public PackedSprite m_PackedSprite;
	public StyleSheet m_StyleSheet;
	public ControlTween m_Tween;
	// Time to walk from one hack route tile to the next
	public float m_StepTime = 0.2f;

	private int m_RouteIndex;

	#region methods
	public void SetAvatar(Vector3 i_Position, Camera i_Camera)
	{
		transform.position = i_Position;
		m_StyleSheet.SetCameraRecursivly(i_Camera);
		m_PackedSprite.PlayAnim("Idle");
	}

	public void PlayAnimLevelLose()		{ m_PackedSprite.PlayAnim("LevelLose"); }
	public void PlayAnimLevelWon()		{ m_PackedSprite.PlayAnim("LevelWon"); }
	public void PlayAnimPowerCard()		{ m_PackedSprite.PlayAnim("PowerCard"); }
	public void PlayAnimChainReaction()	{ m_PackedSprite.PlayAnim("ChainReaction"); }
	public void PlayAnimBoring()		{ m_PackedSprite.PlayAnim("Boring"); }
	public void PlayAnimHappy()			{ m_PackedSprite.PlayAnim("Happy"); }
	public void PlayAnimSad()			{ m_PackedSprite.PlayAnim("Sad"); }
	public void PlayShowHackRoute()		{ m_PackedSprite.PlayAnim("ShowHackRoute"); }

	/// <summary>
	/// Walks the hack route in its order, then asks the board for the win popup.
	/// </summary>
	public void InitFollowHackRoute()
	{
		m_RouteIndex = 0;
		m_PackedSprite.PlayAnim("FollowHackRoute");
		FollowNextTile();
	}

	private void FollowNextTile()
	{
		GameBoardManager l_Board = GameBoardManager.Instance;
		List<int> l_Route = l_Board.GetHackRoute;
		if (m_RouteIndex < l_Route.Count)
		{
			// Same place on a tile as SetAvatarPosition gives
			float l_Half = l_Board.TileX / 2f;
			Vector3 l_Target = l_Board.GetTilePosition(l_Route[m_RouteIndex++], transform.position.z) + new Vector3(l_Half, -l_Half, 0f);
			m_Tween.MoveTo(gameObject, ValnorexTween.Hash("position", l_Target, "time", m_StepTime,
				"easetype", ValnorexTween.EaseType.linear, "oncomplete", new Callback(FollowNextTile)));
		}
		else
		{
			m_PackedSprite.PlayAnim("LevelWon");
			l_Board.ShowEndGamePopup(true);
		}
	}
	#endregion
}
