/*
 * Finds match shapes among tiles linked by direction. Add links a tile to a reference tile on one
 * side and keeps, per tile, counts of how many linked tiles lie in a row in each direction;
 * ComputeMatches reads those counts to type each tile's shape, gathers the tiles along its links,
 * and hands the result to CheckForValidMatch, which keeps only the stronger of overlapping
 * matches. Results land in matchingTypes and matchingTiles, keyed by the centre tile or by the
 * reference tile set through SetReferenceTile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Match
{
	public enum Direction
	{
		Top,
		Bottom,
		Left,
		Right
	}
	/// <summary>
	/// Pairs a tile index with a list copy of the given tile indices.
	/// </summary>
	public class MatchEntity
	{
		public int m_TileToMove;

		public List<int> m_MatchingTiles;

		public MatchEntity(int i_TileToMove, params int[] i_MatchingTiles)
		{
			this.m_TileToMove = i_TileToMove;
			this.m_MatchingTiles = new List<int>(i_MatchingTiles.Length);
			for (int i = 0; i < i_MatchingTiles.Length; i++)
			{
				this.m_MatchingTiles.Add(i_MatchingTiles[i]);
			}
		}
	}
	/// <summary>
	/// Per-tile link data: index holds the neighbour in each linked direction, and count holds how
	/// many tiles follow in a row that way; count starts at zero for all four directions, and index
	/// starts empty.
	/// </summary>
	private class Element
	{
		public Dictionary<Match.Direction, int> count = new Dictionary<Match.Direction, int>();

		public Dictionary<Match.Direction, int> index = new Dictionary<Match.Direction, int>();

		public Element()
		{
			this.count.Add(Match.Direction.Bottom, 0);
			this.count.Add(Match.Direction.Left, 0);
			this.count.Add(Match.Direction.Right, 0);
			this.count.Add(Match.Direction.Top, 0);
		}
	}

	/// <summary>
	/// Link data for each tile passed to Add, keyed by tile index.
	/// </summary>
	private Dictionary<int, Match.Element> m_MatchingTiles;

	public Dictionary<int, GridMatcher.MatchType> matchingTypes = new Dictionary<int, GridMatcher.MatchType>();

	public Dictionary<int, List<int>> matchingTiles = new Dictionary<int, List<int>>();

	/// <summary>
	/// -1 means no reference tile is set.
	/// </summary>
	private int m_RefTile = -1;

	public Match()
	{
		this.m_MatchingTiles = new Dictionary<int, Match.Element>();
	}

	public void ComputeMatches()
	{
		// Results are rebuilt on each call.
		this.matchingTypes = new Dictionary<int, GridMatcher.MatchType>();
		this.matchingTiles = new Dictionary<int, List<int>>();
		foreach (KeyValuePair<int, Match.Element> tileEntry in this.m_MatchingTiles)
		{
			GridMatcher.MatchType matchType = GridMatcher.MatchType.None;
			bool isHorizontal = false;
			// A tile is an end of a line when it has two or more tiles on one side and none on the
			// other.
			bool isHorizontalEnd = (tileEntry.Value.count[Match.Direction.Left] >= 2 && tileEntry.Value.count[Match.Direction.Right] == 0) || (tileEntry.Value.count[Match.Direction.Right] >= 2 && tileEntry.Value.count[Match.Direction.Left] == 0);
			bool isVerticalEnd = (tileEntry.Value.count[Match.Direction.Top] >= 2 && tileEntry.Value.count[Match.Direction.Bottom] == 0) || (tileEntry.Value.count[Match.Direction.Bottom] >= 2 && tileEntry.Value.count[Match.Direction.Top] == 0);
			// A T needs, on each axis, either an end that is not also an end on the other axis or
			// tiles on both sides; a corner that ends both axes is an L instead.
			if (((isVerticalEnd && !isHorizontalEnd) || (tileEntry.Value.count[Match.Direction.Top] >= 1 && tileEntry.Value.count[Match.Direction.Bottom] >= 1)) && ((isHorizontalEnd && !isVerticalEnd) || (tileEntry.Value.count[Match.Direction.Left] >= 1 && tileEntry.Value.count[Match.Direction.Right] >= 1)))
			{
				matchType = GridMatcher.MatchType.TShaped;
			}
			else if (isHorizontalEnd && isVerticalEnd)
			{
				matchType = GridMatcher.MatchType.LShaped;
			}
			else
			{
				// Lines are typed only at the tile second from the left or top. Example: A, B, C
				// linked left to right give A Right 2, B Left 1 Right 1 and C Left 2, so only B
				// yields Three; a fourth tile D gives B Left 1 Right 2, a Four, while C with Left
				// 2 matches nothing. Three or more tiles to the right give Five.
				if (tileEntry.Value.count[Match.Direction.Left] == 1)
				{
					if (tileEntry.Value.count[Match.Direction.Right] >= 3)
					{
						isHorizontal = true;
						matchType = GridMatcher.MatchType.Five;
					}
					else if (tileEntry.Value.count[Match.Direction.Right] == 2)
					{
						isHorizontal = true;
						matchType = GridMatcher.MatchType.Four;
					}
					else if (tileEntry.Value.count[Match.Direction.Right] == 1)
					{
						isHorizontal = true;
						matchType = GridMatcher.MatchType.Three;
					}
				}
				// Vertical lines use the same counts on Top and Bottom; a vertical four or three
				// gets the same type as a horizontal one, and only five has its own FiveV.
				if (tileEntry.Value.count[Match.Direction.Top] == 1)
				{
					if (tileEntry.Value.count[Match.Direction.Bottom] >= 3)
					{
						matchType = GridMatcher.MatchType.FiveV;
					}
					else if (tileEntry.Value.count[Match.Direction.Bottom] == 2)
					{
						matchType = GridMatcher.MatchType.Four;
					}
					else if (tileEntry.Value.count[Match.Direction.Bottom] == 1)
					{
						matchType = GridMatcher.MatchType.Three;
					}
				}
			}
			if (matchType != GridMatcher.MatchType.None)
			{
				List<int> matchTiles = new List<int>();
				int tile = tileEntry.Key;
				matchTiles.Add(tile);
				// Tiles are gathered from the centre along each linked direction in the enum order
				// Top, Bottom, Left, Right; straight lines walk only their own axis, while T and L
				// shapes walk all four.
				Match.Direction[] directions = (Match.Direction[])Enum.GetValues(typeof(Match.Direction));
				for (int i = 0; i < directions.Length; i++)
				{
					Match.Direction direction = directions[i];
					if (matchType == GridMatcher.MatchType.FiveV || matchType == GridMatcher.MatchType.Five || matchType == GridMatcher.MatchType.Four || matchType == GridMatcher.MatchType.Three)
					{
						if ((direction == Match.Direction.Bottom || direction == Match.Direction.Top) && isHorizontal)
						{
							continue;
						}
						if ((direction == Match.Direction.Left || direction == Match.Direction.Right) && !isHorizontal)
						{
							continue;
						}
					}
					tile = tileEntry.Key;
					while (this.m_MatchingTiles[tile].index.ContainsKey(direction))
					{
						int nextTile = this.m_MatchingTiles[tile].index[direction];
						matchTiles.Add(nextTile);
						tile = nextTile;
					}
				}
				this.CheckForValidMatch(tileEntry.Key, matchTiles, matchType);
			}
		}
	}
	private void CheckForValidMatch(int i_Center, List<int> i_Tiles, GridMatcher.MatchType i_MatchType)
	{
		bool isValid = true;
		// The snapshots let the loop read the matches as they were while entries are removed, and
		// let a rejected match undo those removals.
		Dictionary<int, GridMatcher.MatchType> savedTypes = new Dictionary<int, GridMatcher.MatchType>(this.matchingTypes);
		Dictionary<int, List<int>> savedTiles = new Dictionary<int, List<int>>(this.matchingTiles);
		for (int i = 0; i < savedTypes.Count; i++)
		{
			KeyValuePair<int, GridMatcher.MatchType> existingMatch = savedTypes.ElementAt(i);
			List<int> remainingTiles = new List<int>(i_Tiles);
			for (int j = remainingTiles.Count - 1; j >= 0; j--)
			{
				if (savedTiles[existingMatch.Key].Contains(remainingTiles[j]))
				{
					remainingTiles.RemoveAt(j);
				}
			}
			// Any shared tile counts as an overlap; the new match replaces the existing one when
			// its MatchType is equal or higher in enum order, and is rejected otherwise.
			if (remainingTiles.Count != i_Tiles.Count)
			{
				if (i_MatchType >= existingMatch.Value)
				{
					this.matchingTypes.Remove(existingMatch.Key);
					this.matchingTiles.Remove(existingMatch.Key);
				}
				else
				{
					isValid = false;
				}
			}
		}
		if (!isValid)
		{
			// Restoring the snapshots brings back weaker matches that were removed before a
			// stronger one rejected the new match.
			this.matchingTypes = savedTypes;
			this.matchingTiles = savedTiles;
		}
		if (isValid)
		{
			int keyTile = i_Center;
			// The reference tile, when set and part of the match, becomes the key in place of the
			// centre.
			if (this.m_RefTile != -1 && i_Tiles.Contains(this.m_RefTile))
			{
				keyTile = this.m_RefTile;
			}
			this.matchingTiles.Add(keyTile, i_Tiles);
			this.matchingTypes.Add(keyTile, i_MatchType);
		}
	}
	public void SetReferenceTile(int i_Tile)
	{
		this.m_RefTile = i_Tile;
	}
	/// <summary>
	/// Returns whether i_Tile was new. A link is made when the tile is new, or when the reference
	/// has no link yet in i_Direction; a new tile with i_Ref -1 or an unknown reference is only
	/// registered.
	/// </summary>
	public bool Add(int i_Tile, int i_Ref, Match.Direction i_Direction)
	{
		bool shouldLink = false;
		bool isNewTile = false;
		if (!this.m_MatchingTiles.ContainsKey(i_Tile))
		{
			this.m_MatchingTiles.Add(i_Tile, new Match.Element());
			isNewTile = true;
			shouldLink = true;
		}
		else if (!this.m_MatchingTiles[i_Ref].index.ContainsKey(i_Direction))
		{
			shouldLink = true;
		}
		if (shouldLink && i_Ref != -1 && this.m_MatchingTiles.ContainsKey(i_Ref))
		{
			Match.Direction oppositeDirection = Match.Direction.Bottom;
			switch (i_Direction)
			{
			case Match.Direction.Bottom:
				oppositeDirection = Match.Direction.Top;
				break;
			case Match.Direction.Top:
				oppositeDirection = Match.Direction.Bottom;
				break;
			case Match.Direction.Left:
				oppositeDirection = Match.Direction.Right;
				break;
			case Match.Direction.Right:
				oppositeDirection = Match.Direction.Left;
				break;
			}
			// The tile points back at the reference and extends its run: its count on that side is
			// one more than the reference's.
			this.m_MatchingTiles[i_Tile].index.Add(oppositeDirection, i_Ref);
			this.m_MatchingTiles[i_Tile].count[oppositeDirection] = 1 + this.m_MatchingTiles[i_Ref].count[oppositeDirection];
			this.m_MatchingTiles[i_Ref].index.Add(i_Direction, i_Tile);
			// Walks back from the reference against i_Direction, refreshing each tile's count
			// toward the new tile; the last tile, which has no further back link, is updated after
			// the loop. For example, adding C to the right of B, itself right of A, sets B's Right
			// count to 1 and then A's to 2.
			int tile = i_Ref;
			tile = i_Ref;
			while (this.m_MatchingTiles[tile].index.ContainsKey(oppositeDirection))
			{
				this.m_MatchingTiles[tile].count[i_Direction] = 1 + this.m_MatchingTiles[this.m_MatchingTiles[tile].index[i_Direction]].count[i_Direction];
				tile = this.m_MatchingTiles[tile].index[oppositeDirection];
			}
			this.m_MatchingTiles[tile].count[i_Direction] = 1 + this.m_MatchingTiles[this.m_MatchingTiles[tile].index[i_Direction]].count[i_Direction];
		}
		return isNewTile;
	}
}
