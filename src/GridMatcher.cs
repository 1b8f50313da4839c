/*
 * Resolves one player move when this state is entered, either by applying a card action or by
 * detecting colour matches around the moved tiles. Every result is written into collections owned
 * by GameBoardManager: powers to fire go to m_PowerToPlay, tiles to delete go to m_PiecesToRemove,
 * and ClearPossibility is told which tiles are no longer available as hints. New boosts are
 * requested through PrepareBoost. For a swap flagged by m_ReverseMoveIfNoMatch, the swap is undone
 * when nothing matched. m_MatchingPieces and that flag are reset at the end of every Enter, so
 * each move starts clean.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridMatcher : State {

	private GameBoardManager	m_GameBoard = null;

	//Only monitors if a match has been made
	public enum								MatchType {
		None,
		Three,
		Four,
		Five,
		LShaped,
		FiveV,
		TShaped
	}
	
	/// <summary>
	/// Match keys already rewarded during the current Enter, so a key found twice (for example from
	/// both swapped tiles) earns combo, score and boost only once.
	/// </summary>
	private List<int> m_UsedKey;
	
	// -----------------------------------
	// PRIVATE METHODS
	// -----------------------------------
	private void								Awake() {
		// Every method below reads and writes this board's shared lists, so GridMatcher must sit
		// on the same GameObject as GameBoardManager.
		m_GameBoard = GetComponent<GameBoardManager>();
	}
	
	// -----------------------------------
	// PUBLIC METHODS
	// -----------------------------------
	public override void						Enter() {
		
		base.Enter();

		// MAIN MATCHING SYSTEM => THIS IS WHERE IT HAPPENS
		
		// reset used key on every move
		m_UsedKey  = new List<int>();
		
		// val_valid_match decides whether a flagged swap is kept, and used_card only suppresses
		// the happy avatar animation.
		bool val_valid_match = false;
		bool used_card = false;
		// A card action replaces normal matching; the cards handled below set val_valid_match, so
		// the match search further down is skipped for them.
		if( m_GameBoard.PlayerAction != CardManager.Card.None )
		{
			used_card = true;
			m_GameBoard.m_CardUsed = true;
			switch( m_GameBoard.PlayerAction )
			{
				case CardManager.Card.SenseiPunch:
				{
					val_valid_match = true;
					PlaySenseiPunchMove();
					
					break;
				}
				
				case CardManager.Card.FirePunch:
				{
					val_valid_match = true;
					PlayFirePunchMove();
					break;
				}
				
				// BatchDelete clears both the row and the column through the first piece; the
				// shared tile is not queued twice because ClearRow and ClearColumn check Contains
				// before adding.
				case CardManager.Card.BatchDelete:
				{
					ClearColumn( m_GameBoard.m_MatchingPieces[0] );
					ClearRow( m_GameBoard.m_MatchingPieces[0] );
					m_GameBoard.OneShotActionDone();
					val_valid_match = true;
					break;
				}
				
				case CardManager.Card.MonkeyStrike:
				{
					val_valid_match = true;
					int depth = 1;
					// MonkeyStrike queues a FireBomb of depth 1 on the first piece without
					// checking what boost that tile already holds.
					m_GameBoard.m_PowerToPlay.Add(m_GameBoard.m_MatchingPieces[0], new TileBoost(TileBoost.TilePower.FireBomb, depth));
					m_GameBoard.m_PiecesToRemove.Add(m_GameBoard.m_MatchingPieces[0]);
					m_GameBoard.OneShotActionDone();
					break;
				}
				
				case CardManager.Card.QuakeStomp:
				{
					val_valid_match = true;
					PlayQuakeStomp();
					break;
				}
				
				case CardManager.Card.Crush:
				{
					val_valid_match = true;
					PlayCrush();
					break;
				}
				
				// A card not listed here still counts as used, but val_valid_match stays false, so
				// the ordinary match search runs.
				default:
					break;
			}
		}
		
	
		if( val_valid_match == false )
		{
			//Compute matches on current move
			foreach(int val_tile in m_GameBoard.m_MatchingPieces )
			{
				// A moved tile that forms no match still has its hint possibility cleared, one
				// tile at a time.
				if (CheckForMatches(val_tile) == true)
				{
					val_valid_match = true;
				}
				else
				{
					List<int> aBoardCases = new List<int>(1);
					aBoardCases.Add(val_tile);

					m_GameBoard.ClearPossibility(aBoardCases);
				}

			}
			// The ColorMagnet swap is tried only when neither moved tile produced an ordinary
			// match.
			if( val_valid_match == false )
				val_valid_match = CheckForColorMagnet();
		}

		// Only a move flagged for reversal is judged here; in any other case nothing is undone and
		// no swap sound plays.
		if ( m_GameBoard.m_ReverseMoveIfNoMatch == true )
		{

			if( val_valid_match == true )
			{

				FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pi_tz_swap);
				// A successful move that was not a card action restarts the move timer.
				if( m_GameBoard.oLastAction == CardManager.Card.None )
				{
					// This action is not a power and move was sucessful
					// so restart the timer!
					m_GameBoard.ValidMoveWasMade();
				}
				
				if( !used_card )
					GameBoardManager.Instance.m_Avatar.PlayAnimHappy();
					
			}
			else
			{

				FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pi_tz_swap_invalid);
				// Reverse move
				m_GameBoard.ReverseSwap();
				GameBoardManager.Instance.m_Avatar.PlayAnimSad();

			}

		}
		// Resetting these makes the next Enter start with no leftover pieces and no pending
		// reversal.
		m_GameBoard.m_MatchingPieces.Clear();
		m_GameBoard.m_ReverseMoveIfNoMatch = false;
	}
	
	public override void			            Exit() {
		base.Exit();

		// Emptying and trimming the list releases its storage between moves; Enter allocates a
		// fresh list anyway.
		m_UsedKey.Clear();
		m_UsedKey.TrimExcess();
	}

	// This function is to be used when simple match has already been tested and didn't pass
	// Requirement is that we have 2 tiles (and only two!) and that they're both ColorMagnet
	private bool CheckForColorMagnet() {
		// Returns true only when exactly two pieces moved and at least one of them holds
		// ColorMagnet. With two magnets, both fire with the same random colour. With one magnet,
		// it fires with the other tile's colour, and the other tile's own boost is also fired
		// unless that tile is already queued for removal. In every true case both pieces are
		// queued for removal.
		bool color_magnet_effect = false;
		
		if (m_GameBoard.m_MatchingPieces.Count == 2) {
			TileBoost.TilePower firstTile = m_GameBoard.GetTileBoost(m_GameBoard.m_MatchingPieces[0]);
			TileBoost.TilePower secondTile = m_GameBoard.GetTileBoost(m_GameBoard.m_MatchingPieces[1]);
			
			// Both Tile are ColorMagnet:
			// => All the board takes a random new color!
			if (firstTile == TileBoost.TilePower.ColorMagnet && secondTile == TileBoost.TilePower.ColorMagnet) {
				//
				// Pick a random new color:
				// if the new color is the same as it was before ... then, we get a normal match!
				// if the new color is the same as the other colored tile, we get a normal match too!
				//
				// So, there are really only 4 added colors from the point of view of the player...
				TileInfo.TileColor kRandomColor = (TileInfo.TileColor)Random.Range(0, (int)TileInfo.TileColor.Count);
				// Random.Range with integers excludes its upper bound, so kRandomColor lies in [0,
				// Count) and is never Count itself.
				m_GameBoard.m_PowerToPlay.Add(m_GameBoard.m_MatchingPieces[0], new TileBoost(TileBoost.TilePower.ColorMagnet, kRandomColor));
				m_GameBoard.m_PowerToPlay.Add(m_GameBoard.m_MatchingPieces[1], new TileBoost(TileBoost.TilePower.ColorMagnet, kRandomColor));
				
				//Clean the Colored tiles
				m_GameBoard.m_PiecesToRemove.Add(m_GameBoard.m_MatchingPieces[0]);
				m_GameBoard.m_PiecesToRemove.Add(m_GameBoard.m_MatchingPieces[1]);
				
				color_magnet_effect = true;
			}
			// Only first one is: has ColorMagnet == > Take other Color, replace
			else
				if (firstTile == TileBoost.TilePower.ColorMagnet) {
					// The first tile is the magnet, so it takes the colour currently on the second
					// tile.
					m_GameBoard.m_PowerToPlay.Add(m_GameBoard.m_MatchingPieces[0], 
					                              new TileBoost(TileBoost.TilePower.ColorMagnet, m_GameBoard.GetTileColor(m_GameBoard.m_MatchingPieces[1])));
					
					//Clean the Colored tile if they are not already being cleaned
					if (m_GameBoard.m_PiecesToRemove.Contains(m_GameBoard.m_MatchingPieces[1]) == false) {
						//
						// Propagate to second tile, if it's another boost
						//
						if (secondTile != TileBoost.TilePower.None) {
							// The extra value depends on the power: a FireBomb gets depth 1, a
							// DeletionChip gets a copy of the two moved pieces, and any other
							// power gets null.
							object SupInfo = null;
							switch(secondTile) {
							case TileBoost.TilePower.FireBomb:
								SupInfo = 1;
								break;
							case TileBoost.TilePower.DeletionChip:
								SupInfo = new List<int>(m_GameBoard.m_MatchingPieces);
								break;
							}
							
							m_GameBoard.m_PowerToPlay.Add(m_GameBoard.m_MatchingPieces[1], new TileBoost(secondTile, SupInfo));
						}
					}
					m_GameBoard.m_PiecesToRemove.Add(m_GameBoard.m_MatchingPieces[0]);
					m_GameBoard.m_PiecesToRemove.Add(m_GameBoard.m_MatchingPieces[1]);
					
					color_magnet_effect = true;
				}
				else
					// Only second one has ColorMagnet ==> Take other Color, replace
					if (secondTile == TileBoost.TilePower.ColorMagnet) {
						// This branch mirrors the one above, with the second tile as the magnet
						// and the first tile's colour and boost used instead.
						m_GameBoard.m_PowerToPlay.Add(m_GameBoard.m_MatchingPieces[1],
						                              new TileBoost(TileBoost.TilePower.ColorMagnet, m_GameBoard.GetTileColor(m_GameBoard.m_MatchingPieces[0])));
						
						//Clean the Colored tile if they are not already being cleaned
						if (m_GameBoard.m_PiecesToRemove.Contains(m_GameBoard.m_MatchingPieces[0]) == false) {
							//
							// Propagate to first tile, if it's another boost
							//
							if (firstTile != TileBoost.TilePower.None) {
								object SupInfo = null;
								switch(firstTile) {
								case TileBoost.TilePower.FireBomb:
									SupInfo = 1;
									break;
								case TileBoost.TilePower.DeletionChip:
									SupInfo = new List<int>(m_GameBoard.m_MatchingPieces);
									break;
								}
								
								m_GameBoard.m_PowerToPlay.Add(m_GameBoard.m_MatchingPieces[0], new TileBoost(firstTile, SupInfo));
							}
						}
						m_GameBoard.m_PiecesToRemove.Add(m_GameBoard.m_MatchingPieces[0]);
						m_GameBoard.m_PiecesToRemove.Add(m_GameBoard.m_MatchingPieces[1]);
						
						color_magnet_effect = true;
					}
		}
		
		return color_magnet_effect;
	}
	
	////
	// Evaluates if the matched member Tile forms a match
	// if the match is a new boost, it is launched
	// returns if it is a good match
	private bool CheckForMatches( int iTile) 
	{
		// The moved tile seeds the match with no parent (-1); RecursiveMatchesAdd then grows it
		// across neighbours returned by GetMatchingNeighbours.
		Match matcher = new Match();
		matcher.Add(iTile, -1, Match.Direction.Bottom);
		
		RecursiveMatchesAdd(ref matcher, iTile);
		
		// Save reference for old position
		if( m_GameBoard.m_ReverseMoveIfNoMatch == true )
			matcher.SetReferenceTile( iTile );
		
		// ComputeMatches fills matchingTypes, which maps a key tile to its MatchType, and
		// matchingTiles, which maps the same key to its member tiles; both are read below.
		matcher.ComputeMatches();
		
		foreach( var match in matcher.matchingTypes )
		{	
			foreach( int val_current_tile in matcher.matchingTiles[match.Key] )
			{

				// Prepare Tiles to get boosted interactions
				TileBoost.TilePower power = m_GameBoard.GetTileBoost(val_current_tile);
				// A boosted member fires its power unless the boost was created this move
				// (m_TileToBoost) or is already queued. A DeletionChip clears the line along the
				// swipe direction, while a FireBomb explodes with depth 1.
				if (power != TileBoost.TilePower.None && m_GameBoard.m_TileToBoost.ContainsKey(val_current_tile) == false && m_GameBoard.m_PowerToPlay.ContainsKey(val_current_tile) == false) {
					object SupInfo = null;
					switch(power) {
					case TileBoost.TilePower.DeletionChip:
						if( GameBoardManager.Instance.m_SwipeDir == GameBoardManager.SwipeDir.Horizontal )
							ClearRow(val_current_tile);
						else
							ClearColumn(val_current_tile);
						break;
					case TileBoost.TilePower.FireBomb:
						SupInfo = 1;
   						m_GameBoard.m_PowerToPlay.Add(val_current_tile, new TileBoost(power, SupInfo));
						break;
					case TileBoost.TilePower.StallGem:
					case TileBoost.TilePower.ColorMagnet:
						m_GameBoard.m_PowerToPlay.Add(val_current_tile, new TileBoost(power, SupInfo));
						break;
					}
				}
				
				// The key tile is handled below, since it may receive a new boost and must then
				// stay on the board.
				if( val_current_tile != match.Key )
				{
					// If we already have a boosted tile (face to face), we don't want to destroy it
					if( m_GameBoard.m_TileToBoost.ContainsKey(val_current_tile) == false && m_GameBoard.m_PiecesToRemove.Contains(val_current_tile) == false )
						m_GameBoard.m_PiecesToRemove.Add(val_current_tile);
				}
	
			}
			
			//Make List of cases that now are possible but are not YET matched
			m_GameBoard.ClearPossibility(matcher.matchingTiles[match.Key]);
			
			// The search below does what m_UsedKey.Contains(key) would do; a key found here was
			// already rewarded earlier in this move.
			int key = match.Key;
			bool found_key = false;
			foreach( int val_used_key in m_UsedKey )
			{
				if( key == val_used_key )
				{
					found_key = true;
					break;
				}
			}
			
			if( found_key == false )
			{
				m_UsedKey.Add( key );
				
				// rewarding combos:
				// - each combo with a power
				// - each combo regardless
				ComboManager.Instance.AddCombo();
				ComboManager.Instance.AddScore(match.Value, key);

				// A key tile with a firefly gets no boost, power or energy and is only queued for
				// removal in the else branch.
				if( !m_GameBoard.GetFirefly( match.Key ) )
				{
					switch(match.Value) 
					{
						// A T shape turns the key into a ColorMagnet and keeps it on the board.
						case MatchType.TShaped:
							{
								m_GameBoard.AddPower(PowerMeter.m_EnergyMatch5);
								// We have a special tile => Gem Allocation
								m_GameBoard.PrepareBoost(match.Key, TileBoost.TilePower.ColorMagnet);

								if (m_GameBoard.m_PiecesToRemove.Contains(match.Key))
									m_GameBoard.m_PiecesToRemove.Remove(match.Key);
							}
							break;
							
						// An L shape prepares a FireBomb, but unlike the other shapes the key is
						// queued for removal unless it is already in m_TileToBoost.
						case MatchType.LShaped:
							{
								m_GameBoard.AddPower(PowerMeter.m_EnergyMatch5);
								// We have a special tile => Gem Allocation
								m_GameBoard.PrepareBoost(match.Key, TileBoost.TilePower.FireBomb);

								if (m_GameBoard.m_PiecesToRemove.Contains(match.Key) == false && m_GameBoard.m_TileToBoost.ContainsKey(match.Key) == false)
									m_GameBoard.m_PiecesToRemove.Add(match.Key);
							}
							break;
							
						// Both FiveV and Five prepare a StallGem and keep the key on the board.
						case MatchType.FiveV:
							{
								m_GameBoard.AddPower(PowerMeter.m_EnergyMatch5);
								// We have a special tile => Gem Allocation
								m_GameBoard.PrepareBoost(match.Key, TileBoost.TilePower.StallGem);
								
								if (m_GameBoard.m_PiecesToRemove.Contains(match.Key))
									m_GameBoard.m_PiecesToRemove.Remove(match.Key);
							}
							break;
						
						case MatchType.Five:
							{
								m_GameBoard.AddPower(PowerMeter.m_EnergyMatch5);
								// We have a special tile => Gem Allocation
								m_GameBoard.PrepareBoost(match.Key, TileBoost.TilePower.StallGem);
								
								if (m_GameBoard.m_PiecesToRemove.Contains(match.Key))
									m_GameBoard.m_PiecesToRemove.Remove(match.Key);
							}
							break;
							
						// A line of four prepares a DeletionChip and keeps the key on the board.
						case MatchType.Four:
							{
								m_GameBoard.AddPower(PowerMeter.m_EnergyMatch4);
								// We have a special tile => Chip Dynamite Allocation
								m_GameBoard.PrepareBoost(match.Key, TileBoost.TilePower.DeletionChip);
								
								if (m_GameBoard.m_PiecesToRemove.Contains(match.Key) == true)
									m_GameBoard.m_PiecesToRemove.Remove(match.Key);
							}
							break;
							
						// Energy for a three-match is granted only when the key is newly queued
						// for removal, so the same key cannot be paid twice.
						case MatchType.Three:
							{					
								// We can't be boosted here, since boosted cannot be destroyed
								if (m_GameBoard.m_PiecesToRemove.Contains(match.Key) == false && m_GameBoard.m_TileToBoost.ContainsKey(match.Key) == false)
								{
									m_GameBoard.AddPower(PowerMeter.m_EnergyMatch3);
									m_GameBoard.m_PiecesToRemove.Add(match.Key);
								}
							}
							break;
					}
	
					// reward matched gems with energy
					if( match.Value != GridMatcher.MatchType.None )
					{
						ComboManager.Instance.GiveEnergyBasedOnCombo();
					}
				} 
				else 
				{
					if (m_GameBoard.m_PiecesToRemove.Contains(match.Key) == false && m_GameBoard.m_TileToBoost.ContainsKey(match.Key) == false)
						m_GameBoard.m_PiecesToRemove.Add(match.Key);
				}

			}
				
		}
		
		// True when at least one match group was found around iTile, whatever its type.
		return (matcher.matchingTypes.Count > 0);
	}
	
	/// <summary>
	/// Depth-first growth: recursion continues only from neighbours that Add accepts, so the
	/// recursion depth grows with the size of the connected same-colour group.
	/// </summary>
	private void RecursiveMatchesAdd(ref Match iMatcher, int iTile) {
		foreach(KeyValuePair<int,Match.Direction> neighbour in m_GameBoard.GetMatchingNeighbours(iTile))
		{
			if (iMatcher.Add(neighbour.Key, iTile, neighbour.Value) == true) 
			{
				RecursiveMatchesAdd(ref iMatcher, neighbour.Key);
			}
		}
	}

	/// <summary>
	/// Removes the first piece and fires any boost it holds, with a FireBomb using depth 2 instead
	/// of the usual 1. It then clears that tile's hint and reports the card action as done.
	/// </summary>
	private void PlaySenseiPunchMove() {
		ComboManager.Instance.AddCombo();
		
		int ctile = m_GameBoard.m_MatchingPieces[0];
		TileBoost.TilePower power = m_GameBoard.GetTileBoost(ctile);
		if (power != TileBoost.TilePower.None && m_GameBoard.m_TileToBoost.ContainsKey(ctile) == false && m_GameBoard.m_PowerToPlay.ContainsKey(ctile) == false) {
			object SupInfo = null;
			switch(power) {
			case TileBoost.TilePower.DeletionChip:
				if( GameBoardManager.Instance.m_SwipeDir == GameBoardManager.SwipeDir.Horizontal )
					ClearRow(ctile);
				else
					ClearColumn(ctile);
				break;
			case TileBoost.TilePower.FireBomb:
				SupInfo = 2;
				m_GameBoard.m_PowerToPlay.Add(ctile, new TileBoost(power, SupInfo));
				break;
			case TileBoost.TilePower.StallGem:
			case TileBoost.TilePower.ColorMagnet:
				m_GameBoard.m_PowerToPlay.Add(ctile, new TileBoost(power, SupInfo));
				break;
			}
		}
		
		List<int> caseToClear = new List<int>();
		caseToClear.Add(ctile);
		m_GameBoard.ClearPossibility(caseToClear);					
		
		if (m_GameBoard.m_PiecesToRemove.Contains(ctile) == false)
			m_GameBoard.m_PiecesToRemove.Add(ctile);

		m_GameBoard.OneShotActionDone();
	}
	
	private void PlayFirePunchMove() {
		ComboManager.Instance.AddCombo();
		
		int ctile = m_GameBoard.m_MatchingPieces[0];
		TileBoost.TilePower power = m_GameBoard.GetTileBoost(ctile);
		if (power != TileBoost.TilePower.None && m_GameBoard.m_TileToBoost.ContainsKey(ctile) == false && m_GameBoard.m_PowerToPlay.ContainsKey(ctile) == false) {
			object SupInfo = null;
			switch(power) {
			case TileBoost.TilePower.DeletionChip:
				if( GameBoardManager.Instance.m_SwipeDir == GameBoardManager.SwipeDir.Horizontal )
					ClearRow(ctile);
				else
					ClearColumn(ctile);
				break;
			case TileBoost.TilePower.FireBomb:

				// Fire-punching a FireBomb reports one unit toward the matching achievement; apart
				// from this, the method behaves like PlaySenseiPunchMove.
				QuantityBasedStruct structToSend = new QuantityBasedStruct(AchievementConfig.ITEM.FIRE_BOMB_FIRE_PUNCHED, 1);
				AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, structToSend);

				SupInfo = 2;
				m_GameBoard.m_PowerToPlay.Add(ctile, new TileBoost(power, SupInfo));
				break;
			case TileBoost.TilePower.StallGem:
			case TileBoost.TilePower.ColorMagnet:
				m_GameBoard.m_PowerToPlay.Add(ctile, new TileBoost(power, SupInfo));
				break;
			}
		}
		
		List<int> caseToClear = new List<int>();
		caseToClear.Add(ctile);
		m_GameBoard.ClearPossibility(caseToClear);					
		
		if (m_GameBoard.m_PiecesToRemove.Contains(ctile) == false)
			m_GameBoard.m_PiecesToRemove.Add(ctile);
		
		m_GameBoard.OneShotActionDone();
	}
	
	/// <summary>
	/// Collects iTile plus every tile to its left and right in the same row, skipping tiles whose
	/// colour is TileColor.Count. Every boost in the row fires with its line as extra data, and
	/// each tile is queued for removal once.
	/// </summary>
	public void ClearRow(int iTile) {
		int cTile = iTile;
		List<int> aTiles = new List<int>(9);
		aTiles.Add(cTile);
		
		// Left
		for (int i = cTile - 1; i % m_GameBoard.LevelWidth != m_GameBoard.LevelWidth - 1 && i >= 0; i--) {
			if (m_GameBoard.GetTileColor(i) != TileInfo.TileColor.Count)
				aTiles.Add(i);
		}
		// Right
		for (int i = cTile + 1; i % m_GameBoard.LevelWidth != 0 && i < m_GameBoard.LevelLength ; i++) {
			if (m_GameBoard.GetTileColor(i) != TileInfo.TileColor.Count)
				aTiles.Add(i);
		}
		
		m_GameBoard.ClearPossibility(aTiles);
		
		foreach(int tile in aTiles) {
			TileBoost.TilePower power = m_GameBoard.GetTileBoost(tile);
			// A DeletionChip hit by the sweep receives a copy of this line's tiles, and a FireBomb
			// receives depth 1.
			if (power != TileBoost.TilePower.None	&& m_GameBoard.m_TileToBoost.ContainsKey(tile) == false && m_GameBoard.m_PowerToPlay.ContainsKey(tile) == false) {
				object SupInfo = null;
				switch(power) {
				case TileBoost.TilePower.FireBomb:
					SupInfo = 1;
					break;
				case TileBoost.TilePower.DeletionChip:
					SupInfo = new List<int>(aTiles);
					break;
				}
				
				m_GameBoard.m_PowerToPlay.Add(tile, new TileBoost(power, SupInfo));
			}
			if (m_GameBoard.m_PiecesToRemove.Contains(tile) == false)
				m_GameBoard.m_PiecesToRemove.Add(tile);
		}
		
	}
	
	/// <summary>
	/// Works like ClearRow, but walks the column one LevelWidth at a time. For example, with width
	/// 8, length 64 and tile 10, it visits 2 going up and 18, 26, ..., 58 going down.
	/// </summary>
	public void ClearColumn(int iTile) {
		int cTile = iTile;
		List<int> aTiles = new List<int>(9);
		aTiles.Add(cTile);
		
		// Up
		for (int i = cTile - m_GameBoard.LevelWidth; i >= 0 ; i -= m_GameBoard.LevelWidth) {
			if (m_GameBoard.GetTileColor(i) != TileInfo.TileColor.Count)
				aTiles.Add(i);
		}
		// Down
		for (int i = cTile + m_GameBoard.LevelWidth; i < m_GameBoard.LevelLength ; i += m_GameBoard.LevelWidth) {
			if (m_GameBoard.GetTileColor(i) != TileInfo.TileColor.Count)
				aTiles.Add(i);
		}
		
		m_GameBoard.ClearPossibility(aTiles);
		
		foreach(int tile in aTiles) {
			TileBoost.TilePower power = m_GameBoard.GetTileBoost(tile);
			if (power != TileBoost.TilePower.None && m_GameBoard.m_TileToBoost.ContainsKey(tile) == false && m_GameBoard.m_PowerToPlay.ContainsKey(tile) == false) {
				object SupInfo = null;
				switch(power) {
				case TileBoost.TilePower.FireBomb:
					SupInfo = 1;
					break;
				case TileBoost.TilePower.DeletionChip:
					SupInfo = new List<int>(aTiles);
					break;
				}
				
				m_GameBoard.m_PowerToPlay.Add(tile, new TileBoost(power, SupInfo));
			}
			if (m_GameBoard.m_PiecesToRemove.Contains(tile) == false)
				m_GameBoard.m_PiecesToRemove.Add(tile);
		}
		
	}
	
	/// <summary>
	/// Every moved piece is removed and any unfired boost on it plays; the default branch covers
	/// StallGem and ColorMagnet, which get null extra data.
	/// </summary>
	private void PlayQuakeStomp() {
		
		foreach(int ctile in m_GameBoard.m_MatchingPieces) {
			TileBoost.TilePower power = m_GameBoard.GetTileBoost(ctile);
			if (power != TileBoost.TilePower.None && m_GameBoard.m_TileToBoost.ContainsKey(ctile) == false && m_GameBoard.m_PowerToPlay.ContainsKey(ctile) == false) {
				object SupInfo = null;
				switch(power) {
				case TileBoost.TilePower.FireBomb:
					SupInfo = 1;
					m_GameBoard.m_PowerToPlay.Add(ctile, new TileBoost(power, SupInfo));
					break;
				case TileBoost.TilePower.DeletionChip:
					if( GameBoardManager.Instance.m_SwipeDir == GameBoardManager.SwipeDir.Horizontal )
						ClearRow(ctile);
					else
						ClearColumn(ctile);
					break;
				default:
					m_GameBoard.m_PowerToPlay.Add(ctile, new TileBoost(power, SupInfo));
					break;
				}
			}
			if (m_GameBoard.m_PiecesToRemove.Contains(ctile) == false)
				m_GameBoard.m_PiecesToRemove.Add(ctile);
		}
		
		m_GameBoard.OneShotActionDone();
	}
	
	/// <summary>
	/// Queues every tile with the first piece's colour for removal, without firing boosts or
	/// clearing hints.
	/// </summary>
	private void PlayCrush() {
		List<int> aTiles = m_GameBoard.GetAllColored(m_GameBoard.GetTileColor(m_GameBoard.m_MatchingPieces[0]));
		foreach(int tile in aTiles) {
			m_GameBoard.m_PiecesToRemove.Add(tile);

		}
		m_GameBoard.OneShotActionDone();

	}
}
