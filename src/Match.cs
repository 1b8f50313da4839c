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
	public class MatchEntity
	{
		public int m_TileToMove;

		public List<int> m_MatchingTiles;

		public MatchEntity(int i_TileToMove, params int[] i_MatchingTiles)
		{
			this.m_TileToMove = i_TileToMove;
			this.m_MatchingTiles = new List<int>(i_MatchingTiles.Length);
			int[] array = i_MatchingTiles;
			for (int i = 0; i < array.Length; i++)
			{
				int item = array[i];
				this.m_MatchingTiles.Add(item);
			}
		}
	}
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

	private Dictionary<int, Match.Element> m_MatchingTiles;

	public Dictionary<int, GridMatcher.MatchType> matchingTypes = new Dictionary<int, GridMatcher.MatchType>();

	public Dictionary<int, List<int>> matchingTiles = new Dictionary<int, List<int>>();

	private int m_RefTile = -1;

	public Match()
	{
		this.m_MatchingTiles = new Dictionary<int, Match.Element>();
	}

	public void ComputeMatches()
	{
		this.matchingTypes = new Dictionary<int, GridMatcher.MatchType>();
		this.matchingTiles = new Dictionary<int, List<int>>();
		foreach (KeyValuePair<int, Match.Element> current in this.m_MatchingTiles)
		{
			GridMatcher.MatchType matchType = GridMatcher.MatchType.None;
			bool flag = false;
			bool flag2 = (current.Value.count[Match.Direction.Left] >= 2 && current.Value.count[Match.Direction.Right] == 0) || (current.Value.count[Match.Direction.Right] >= 2 && current.Value.count[Match.Direction.Left] == 0);
			bool flag3 = (current.Value.count[Match.Direction.Top] >= 2 && current.Value.count[Match.Direction.Bottom] == 0) || (current.Value.count[Match.Direction.Bottom] >= 2 && current.Value.count[Match.Direction.Top] == 0);
			if (((flag3 && !flag2) || (current.Value.count[Match.Direction.Top] >= 1 && current.Value.count[Match.Direction.Bottom] >= 1)) && ((flag2 && !flag3) || (current.Value.count[Match.Direction.Left] >= 1 && current.Value.count[Match.Direction.Right] >= 1)))
			{
				matchType = GridMatcher.MatchType.TShaped;
			}
			else if (flag2 && flag3)
			{
				matchType = GridMatcher.MatchType.LShaped;
			}
			else
			{
				if (current.Value.count[Match.Direction.Left] == 1)
				{
					if (current.Value.count[Match.Direction.Right] >= 3)
					{
						flag = true;
						matchType = GridMatcher.MatchType.Five;
					}
					else if (current.Value.count[Match.Direction.Right] == 2)
					{
						flag = true;
						matchType = GridMatcher.MatchType.Four;
					}
					else if (current.Value.count[Match.Direction.Right] == 1)
					{
						flag = true;
						matchType = GridMatcher.MatchType.Three;
					}
				}
				if (current.Value.count[Match.Direction.Top] == 1)
				{
					if (current.Value.count[Match.Direction.Bottom] >= 3)
					{
						matchType = GridMatcher.MatchType.FiveV;
					}
					else if (current.Value.count[Match.Direction.Bottom] == 2)
					{
						matchType = GridMatcher.MatchType.Four;
					}
					else if (current.Value.count[Match.Direction.Bottom] == 1)
					{
						matchType = GridMatcher.MatchType.Three;
					}
				}
			}
			if (matchType != GridMatcher.MatchType.None)
			{
				List<int> list = new List<int>();
				int num = current.Key;
				list.Add(num);
				Match.Direction[] array = (Match.Direction[])Enum.GetValues(typeof(Match.Direction));
				for (int i = 0; i < array.Length; i++)
				{
					Match.Direction direction = array[i];
					if (matchType == GridMatcher.MatchType.FiveV || matchType == GridMatcher.MatchType.Five || matchType == GridMatcher.MatchType.Four || matchType == GridMatcher.MatchType.Three)
					{
						if ((direction == Match.Direction.Bottom || direction == Match.Direction.Top) && flag)
						{
							continue;
						}
						if ((direction == Match.Direction.Left || direction == Match.Direction.Right) && !flag)
						{
							continue;
						}
					}
					num = current.Key;
					while (this.m_MatchingTiles[num].index.ContainsKey(direction))
					{
						int num2 = this.m_MatchingTiles[num].index[direction];
						list.Add(num2);
						num = num2;
					}
				}
				this.CheckForValidMatch(current.Key, list, matchType);
			}
		}
	}
	private void CheckForValidMatch(int i_Center, List<int> i_Tiles, GridMatcher.MatchType i_MatchType)
	{
		bool flag = true;
		Dictionary<int, GridMatcher.MatchType> dictionary = new Dictionary<int, GridMatcher.MatchType>(this.matchingTypes);
		Dictionary<int, List<int>> dictionary2 = new Dictionary<int, List<int>>(this.matchingTiles);
		for (int i = 0; i < dictionary.Count; i++)
		{
			KeyValuePair<int, GridMatcher.MatchType> keyValuePair = dictionary.ElementAt(i);
			List<int> list = new List<int>(i_Tiles);
			for (int j = list.Count - 1; j >= 0; j--)
			{
				if (dictionary2[keyValuePair.Key].Contains(list[j]))
				{
					list.RemoveAt(j);
				}
			}
			if (list.Count != i_Tiles.Count)
			{
				if (i_MatchType >= keyValuePair.Value)
				{
					this.matchingTypes.Remove(keyValuePair.Key);
					this.matchingTiles.Remove(keyValuePair.Key);
				}
				else
				{
					flag = false;
				}
			}
		}
		if (!flag)
		{
			this.matchingTypes = dictionary;
			this.matchingTiles = dictionary2;
		}
		if (flag)
		{
			int num = i_Center;
			if (this.m_RefTile != -1 && i_Tiles.Contains(this.m_RefTile))
			{
				num = this.m_RefTile;
			}
			this.matchingTiles.Add(num, i_Tiles);
			this.matchingTypes.Add(num, i_MatchType);
		}
	}
	public void SetReferenceTile(int i_Tile)
	{
		this.m_RefTile = i_Tile;
	}
	public bool Add(int i_Tile, int i_Ref, Match.Direction i_Direction)
	{
		bool result = false;
		bool flag = false;
		if (!this.m_MatchingTiles.ContainsKey(i_Tile))
		{
			this.m_MatchingTiles.Add(i_Tile, new Match.Element());
			flag = true;
			result = true;
		}
		else if (!this.m_MatchingTiles[i_Ref].index.ContainsKey(i_Direction))
		{
			result = true;
		}
		if (result && i_Ref != -1 && this.m_MatchingTiles.ContainsKey(i_Ref))
		{
			Match.Direction direction = Match.Direction.Bottom;
			switch (i_Direction)
			{
			case Match.Direction.Bottom:
				direction = Match.Direction.Top;
				break;
			case Match.Direction.Top:
				direction = Match.Direction.Bottom;
				break;
			case Match.Direction.Left:
				direction = Match.Direction.Right;
				break;
			case Match.Direction.Right:
				direction = Match.Direction.Left;
				break;
			}
			this.m_MatchingTiles[i_Tile].index.Add(direction, i_Ref);
			this.m_MatchingTiles[i_Tile].count[direction] = 1 + this.m_MatchingTiles[i_Ref].count[direction];
			this.m_MatchingTiles[i_Ref].index.Add(i_Direction, i_Tile);
			int num = i_Ref;
			num = i_Ref;
			while (this.m_MatchingTiles[num].index.ContainsKey(direction))
			{
				this.m_MatchingTiles[num].count[i_Direction] = 1 + this.m_MatchingTiles[this.m_MatchingTiles[num].index[i_Direction]].count[i_Direction];
				num = this.m_MatchingTiles[num].index[direction];
			}
			this.m_MatchingTiles[num].count[i_Direction] = 1 + this.m_MatchingTiles[this.m_MatchingTiles[num].index[i_Direction]].count[i_Direction];
		}
		return flag;
	}
}
