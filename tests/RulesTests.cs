using System.Collections.Generic;
using Xunit;

// Match shapes, the tiles of one colour added as GridMatcher.RecursiveMatchesAdd adds them (7 wide board).
public class RulesTests
{
	private static void AddNeighbours(Match i_Match, int i_Tile, HashSet<int> i_Cells)
	{
		int[] l_Tiles = { i_Tile - 1, i_Tile + 1, i_Tile - 7, i_Tile + 7 };
		Match.Direction[] l_Directions = { Match.Direction.Left, Match.Direction.Right, Match.Direction.Top, Match.Direction.Bottom };
		for (int i = 0; i < l_Tiles.Length; i++)
		{
			if (i_Cells.Contains(l_Tiles[i]) && i_Match.Add(l_Tiles[i], i_Tile, l_Directions[i]))
			{
				AddNeighbours(i_Match, l_Tiles[i], i_Cells);
			}
		}
	}

	[Theory]
	[InlineData(GridMatcher.MatchType.Three, 15, 16, 17)]
	[InlineData(GridMatcher.MatchType.Three, 9, 16, 23)]
	[InlineData(GridMatcher.MatchType.Four, 15, 16, 17, 18)]
	[InlineData(GridMatcher.MatchType.Four, 2, 9, 16, 23)]
	[InlineData(GridMatcher.MatchType.Five, 15, 16, 17, 18, 19)]
	[InlineData(GridMatcher.MatchType.FiveV, 2, 9, 16, 23, 30)]
	[InlineData(GridMatcher.MatchType.LShaped, 17, 15, 16, 24, 31)]
	[InlineData(GridMatcher.MatchType.TShaped, 16, 15, 17, 23, 30)]
	public void Match_ShapeOfTheTiles(GridMatcher.MatchType i_Expected, params int[] i_Cells)
	{
		Match l_Match = new Match();
		l_Match.Add(i_Cells[0], -1, Match.Direction.Bottom);
		AddNeighbours(l_Match, i_Cells[0], new HashSet<int>(i_Cells));
		l_Match.ComputeMatches();
		Assert.Equal(new GridMatcher.MatchType[] { i_Expected }, l_Match.matchingTypes.Values);
	}
}
