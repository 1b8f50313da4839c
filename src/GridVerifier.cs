using System.Linq;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Rebuilds m_PossibilityMatch on each Enter by scanning every board tile.
/// </summary>
public class GridVerifier : State {

	private GameBoardManager	m_GameBoard = null;

	//Only monitors if a match has been made
	public enum								MatchType {
		None,
		Three,
		Four,
		Five,
		LShaped,
		TShaped
	}

	// -----------------------------------
	// PRIVATE METHODS
	// -----------------------------------
	private void								Awake() {
		m_GameBoard = GetComponent<GameBoardManager>();
	}
	
	// -----------------------------------
	// PUBLIC METHODS
	// -----------------------------------
	public override void						Enter() {
		base.Enter();
		
		//Compute possible matches for current move			
		m_GameBoard.m_PossibilityMatch.Clear();
		for(int i = 0; i < m_GameBoard.LevelLength; ++i) {
			CheckForMatchingPossibility(i);
		}
	}
	
	public override void						Exit() {
		base.Exit();
	}
	
	private void								CheckForMatchingPossibility(int iTile) {
		
		//Get Color of Current Tile
		TileInfo.TileColor oCheckColor = m_GameBoard.GetTileColor(iTile);
		
		bool fDetected_a_firefly = m_GameBoard.GetFirefly( iTile );
		
		// Cells whose colour is Count are skipped unless they hold a firefly.
		if (oCheckColor != TileInfo.TileColor.Count || fDetected_a_firefly)
		{
		
			Dictionary<int, Match.Direction>	aMatchCases = null;
			
			//
			// if it's a firefly, we do not want to check for a line opportunity...
			//
			if( fDetected_a_firefly == false )
			{
				//Check for 4 possibility: 
				//Four => current + [3 neighbours having the same color as current tile[
				aMatchCases = m_GameBoard.GetMatchingNeighbours(iTile);
				if ( aMatchCases.Count > 0 ) {
					//If we are here it's because we could line up 4 sames into a four
					//But there are multiple possible candidate, and this could generate
					//Multiple time the same tile. There is the need to clean up this part
					foreach(KeyValuePair<int, Match.Direction> oTilePair in aMatchCases) {
						// Opposite of the pair's direction; excluding it keeps the search from
						// turning back toward the pair.
						Match.Direction	pointingDirectio = Match.Direction.Bottom;
						switch(oTilePair.Value) {
						case Match.Direction.Bottom:
							pointingDirectio = Match.Direction.Top;
							break;
						case Match.Direction.Top:
							pointingDirectio = Match.Direction.Bottom;
							break;
						case Match.Direction.Right:
							pointingDirectio = Match.Direction.Left;
							break;
						case Match.Direction.Left:
							pointingDirectio = Match.Direction.Right;
							break;
						}
					
						//
						// FOR EVERY POSSIBLE DIRECTION FOR A 3 TILE LINE, GET LINED ...
						//
						int iNeighborTile = m_GameBoard.GetNeighbour(oTilePair.Key, oTilePair.Value);
						
						if (m_GameBoard.IsLocked(iNeighborTile) == false)
						{
							Dictionary<int, Match.Direction> aNeighbourPosMatch = m_GameBoard.GetNeighbours(iNeighborTile);
							
							foreach(KeyValuePair<int, Match.Direction> oPotentialPair in aNeighbourPosMatch) {
								if(oPotentialPair.Value != pointingDirectio &&
								   m_GameBoard.GetTileColor(oPotentialPair.Key) == oCheckColor &&
								   m_GameBoard.IsLocked(oPotentialPair.Key) == false) {
									m_GameBoard.m_PossibilityMatch.Add(new Match.MatchEntity(iNeighborTile, new int[] {	iTile, 
																														oTilePair.Key, 
																														oPotentialPair.Key
																														}
																							 )
																		);
								
								}
							}
						}
					}
				}
			}

			//Check for 3 possibility:
			//Three => current + [2 neighbours having the same color as current tile]
			if (m_GameBoard.IsLocked(iTile) == false)
			{
				// iTile is treated as a gap: if a neighbour's two perpendicular neighbours share
				// its colour, moving that neighbour into iTile completes three.
				aMatchCases = m_GameBoard.GetNeighbours(iTile);
				
				foreach(KeyValuePair<int, Match.Direction> oTilePair in aMatchCases)
				{
					// From here oCheckColor holds the neighbour's colour, not iTile's.
					oCheckColor = m_GameBoard.GetTileColor(oTilePair.Key);
					int							firstNeighbour = -1;
					int							secondNeighbour = -1;
					if (oCheckColor != TileInfo.TileColor.Count && m_GameBoard.IsLocked(oTilePair.Key) == false)
					{
						switch(oTilePair.Value) {
						case Match.Direction.Top:
						case Match.Direction.Bottom:
							if( aMatchCases.ContainsValue( Match.Direction.Left ) )
								firstNeighbour = aMatchCases.First( p => { return p.Value == Match.Direction.Left; }).Key;
							
							if( aMatchCases.ContainsValue( Match.Direction.Right ) )
								secondNeighbour =aMatchCases.First( p => { return p.Value == Match.Direction.Right; }).Key;
							
							break;
						case Match.Direction.Left:
						case Match.Direction.Right:
							
							if( aMatchCases.ContainsValue( Match.Direction.Top ) )
								firstNeighbour = aMatchCases.First( p => { return p.Value == Match.Direction.Top; }).Key;
							
							if( aMatchCases.ContainsValue( Match.Direction.Bottom ) )
								secondNeighbour =aMatchCases.First( p => { return p.Value == Match.Direction.Bottom; }).Key;

							break;
						}
						
						// -1 stays when a side has no neighbour, such as at the board edge.
						if( firstNeighbour != -1 && secondNeighbour != -1 )
						{
							if( m_GameBoard.GetTileColor(firstNeighbour) == oCheckColor && 
							    m_GameBoard.GetTileColor(secondNeighbour) == oCheckColor )
							{
								m_GameBoard.m_PossibilityMatch.Add(new Match.MatchEntity(iTile, new int[] {	oTilePair.Key, 
									firstNeighbour, 
									secondNeighbour 
								}
								)
								);
							}
								
						}
					}
				}
			}
			
		}
	}
}
