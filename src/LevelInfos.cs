/*
 * Builds the runtime board from a BoardSaveObject and answers grid queries for GameBoardManager.
 * Cells are row-major, so index = row * m_Width + column, and neighbours are ±1 and ±m_Width, with
 * modulo checks stopping horizontal wraps between rows. Swaps and falls update the m_CurrentTile
 * references and tell each tile where to animate via MoveToPlace. The last swap is remembered so
 * it can be undone once. Random firefly and recolour picks reject any cell that would complete a
 * line of three.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfos
{
    public GridInfo[] m_GridInfos;
    public int m_MoveLimit;
    public int m_TimeLimit;

    public float m_FireflyPercentage; // between 0 and 100 - define the chance to have a firefly spawned each time there is a combo

    public int m_1Star;
    public int m_2Star;
    public int m_3Star;

    public List<int> m_HackRoute;

    public int m_Width;
    public int m_Heigth;

    public GameBoardManager.GameMode m_GameMode;

    /// <summary>
    /// Indices of the last successful swap, nulled by ReverseSwap, so a swap can be reversed only
    /// once.
    /// </summary>
    public int[] m_LastSwap;

    /// <summary>
    /// Stays true across GenerateGrid calls, so only the first Avatar cell found ever positions the
    /// avatar.
    /// </summary>
    bool m_AvatarWasCreated;

    /// <summary>
    /// GameBoardManager.GenerateGrid creates one GridInfo per level cell, in the same index order
    /// as the level array.
    /// </summary>
    public LevelInfos(BoardSaveObject i_LeveData)
    {
        int l_Length = i_LeveData.m_Grid.Length;
        m_GridInfos = new GridInfo[l_Length];
        m_Width = i_LeveData.m_Column;
        m_Heigth = i_LeveData.m_Row;

        m_HackRoute = new List<int>(i_LeveData.m_HackRoute);

        Debug.Log("GENERATING GRID");
        for (int i = 0; i < l_Length; i++)
        {
            if (i_LeveData.m_Grid[i] == (int)GridInfo.GridType.TodoNormal && !m_HackRoute.Contains(i))
                m_GridInfos[i] = GameBoardManager.Instance.GenerateGrid(GridInfo.GridType.Done);
            else
                m_GridInfos[i] = GameBoardManager.Instance.GenerateGrid((GridInfo.GridType)i_LeveData.m_Grid[i]);
        }

        m_MoveLimit = i_LeveData.m_MoveLimit;
        m_TimeLimit = i_LeveData.m_TimeLimit;
        // A nonzero move limit wins: moves 20 and time 60 gives MoveLimit; TimeLimit applies only
        // when moves is 0.
        if (m_MoveLimit != 0)
        {
            m_GameMode = GameBoardManager.GameMode.MoveLimit;
        }
        else
        {
            m_GameMode = GameBoardManager.GameMode.TimeLimit;
        }
        m_FireflyPercentage = i_LeveData.m_FireflyPercentage;
        m_1Star = i_LeveData.m_1Star;
        m_2Star = i_LeveData.m_2Star;
        m_3Star = i_LeveData.m_3Star;
    }

    /// <summary>
    /// NoTile and Avatar cells are placed at the hidden Z depth, and every other cell at the grid
    /// depth.
    /// </summary>
    public void GenerateGrid()
    {
        for (int i = 0; i < m_GridInfos.Length; i++)
        {
            m_GridInfos[i].transform.position = GameBoardManager.Instance.GetTilePosition(i, 
                m_GridInfos[i].Type == GridInfo.GridType.NoTile || m_GridInfos[i].Type == GridInfo.GridType.Avatar ? GameBoardManager.ZHidePosition : GameBoardManager.ZGridPosition);

            if (m_GridInfos[i].Type == GridInfo.GridType.Avatar && m_AvatarWasCreated == false)
            {
                m_AvatarWasCreated = true;
                GameBoardManager.Instance.SetAvatarPosition(i);
            }
        }
    }

    public void AppearsHackTile()
    {
        for (int i = 0; i < m_GridInfos.Length; i++)
        {
            m_GridInfos[i].HackRouteAppears();
        }
    }

    /// <summary>
    /// With a Teleport action pending every check is skipped, including bounds and null tiles, so
    /// callers must then pass two valid tiled cells.
    /// </summary>
    public bool SwapTiles(int i_TileA, int i_TileB)
    {
        if(GameBoardManager.Instance.m_PlayerAction == CardManager.Card.Teleport
            ||
            (i_TileA != i_TileB
            && i_TileA >= 0 && i_TileA < m_GridInfos.Length
            && i_TileB >= 0 && i_TileB < m_GridInfos.Length
            && m_GridInfos[i_TileA].m_IsAvailable && m_GridInfos[i_TileB].m_IsAvailable
            && m_GridInfos[i_TileA].m_CurrentTile != null && m_GridInfos[i_TileB].m_CurrentTile != null
            && GameBoardManager.Instance.PlayerAction == CardManager.Card.None)
            )
        {
            // Each tile is sent toward the other cell first, then the references are exchanged so
            // the model matches the animation.
            m_GridInfos[i_TileA].m_CurrentTile.MoveToPlace(i_TileB, TileInfo.MoveType.Swipe);
            m_GridInfos[i_TileB].m_CurrentTile.MoveToPlace(i_TileA, TileInfo.MoveType.Swipe);

            TileInfo l_SwapTileInfo = m_GridInfos[i_TileA].m_CurrentTile;
            m_GridInfos[i_TileA].m_CurrentTile = m_GridInfos[i_TileB].m_CurrentTile;
            m_GridInfos[i_TileB].m_CurrentTile = l_SwapTileInfo;

            m_LastSwap = new int[] { i_TileA, i_TileB };
            return true;
        }
        return false;
    }

    /// <summary>
    /// Replays the same two moves in reverse and exchanges the references back, doing nothing when
    /// no swap is recorded.
    /// </summary>
    public void ReverseSwap()
    {
        if(m_LastSwap != null)
        {
            m_GridInfos[m_LastSwap[0]].m_CurrentTile.MoveToPlace(m_LastSwap[1], TileInfo.MoveType.Swipe);
            m_GridInfos[m_LastSwap[1]].m_CurrentTile.MoveToPlace(m_LastSwap[0], TileInfo.MoveType.Swipe);

            TileInfo l_SwapTileInfo = m_GridInfos[m_LastSwap[0]].m_CurrentTile;
            m_GridInfos[m_LastSwap[0]].m_CurrentTile = m_GridInfos[m_LastSwap[1]].m_CurrentTile;
            m_GridInfos[m_LastSwap[1]].m_CurrentTile = l_SwapTileInfo;

            m_LastSwap = null;
        }
    }

    public void DestroyTile(int i_Tile)
    {
        if (i_Tile >= 0 && i_Tile < m_GridInfos.Length && m_GridInfos[i_Tile].m_CurrentTile != null)
        {
            // The hack step must run before the reference is cleared, because RemoveHackRoute
            // reads the tile's m_Position.
            CheckIfHackRoute(i_Tile);
            m_GridInfos[i_Tile].m_CurrentTile.PlayDestroy();
            m_GridInfos[i_Tile].m_CurrentTile = null;
			// Destroying a tile also unlocks its cell.
			m_GridInfos[i_Tile].m_Locked = false;
        }
    }

    public void BoostTile(int i_Tile, TileBoost.TilePower i_Power)
    {
        if (i_Tile >= 0 && i_Tile < m_GridInfos.Length && m_GridInfos[i_Tile].m_CurrentTile != null)
        {
            // The hack step applies only when GameBoardManager.oLastAction is not None.
            if (GameBoardManager.Instance.oLastAction != CardManager.Card.None)
                CheckIfHackRoute(i_Tile);

            m_GridInfos[i_Tile].m_CurrentTile.BoostTile(i_Power);
            
        }
    }

	public void LockGrid(int iTile)
	{
        m_GridInfos[iTile].m_Locked = true;
	}

    /// <summary>
    /// There are no bounds or null checks: the cell must exist and hold a tile.
    /// </summary>
    public void UnLockGrid(int iTile)
    {
        m_GridInfos[iTile].m_Locked = false;
        m_GridInfos[iTile].m_CurrentTile.ClearFirefly();
    }

	public void ShowHint(int i_Tile)
	{
        if (i_Tile >= 0 && i_Tile < m_GridInfos.Length && m_GridInfos[i_Tile].m_CurrentTile != null)
		{
			m_GridInfos[i_Tile].m_CurrentTile.ShowHint();
		}
	}

    /// <summary>
    /// Fills one empty, available cell per call and returns false otherwise. It reports true even
    /// if GenerateTile returns null.
    /// </summary>
    public bool FallTile(int i_Tile)
    {
        if (m_GridInfos[i_Tile].m_IsAvailable && m_GridInfos[i_Tile].m_CurrentTile == null)
        {
            int l_Tile = i_Tile - m_Width;
            
                int l_StartIterTile = int.MinValue;

            // Climbs the column past NoTile, locked and empty cells. After each step it records
            // the first NoTile or Avatar cell it reaches, as a spawn origin in case the climb
            // leaves the board.
            while(l_Tile >= 0 && (m_GridInfos[l_Tile].Type == GridInfo.GridType.NoTile || m_GridInfos[l_Tile].m_Locked
                || m_GridInfos[l_Tile].m_CurrentTile == null))
            {
                l_Tile -= m_Width;

                    if(l_Tile >= 0)
                    {
                        if (m_GridInfos[l_Tile].Type == GridInfo.GridType.NoTile || m_GridInfos[l_Tile].Type == GridInfo.GridType.Avatar)
                        {
                            if(l_StartIterTile == int.MinValue)
                            {
                                l_StartIterTile = l_Tile;
                            }
                        }
                    }
            }

            // E.g. width 5 and i_Tile 12: if 7 is empty and 2 is NoTile, the climb records 2,
            // continues to -3, and Max(-3, 2) spawns from 2. With nothing recorded, int.MinValue
            // keeps l_Tile negative, so the tile spawns above the board.
            if (l_Tile < 0)
                l_Tile = Mathf.Max(l_Tile, l_StartIterTile);

            if (l_Tile < 0 || m_GridInfos[l_Tile].Type == GridInfo.GridType.NoTile || m_GridInfos[l_Tile].Type == GridInfo.GridType.Avatar)
            {
                m_GridInfos[i_Tile].m_CurrentTile = GameBoardManager.Instance.GenerateTile(l_Tile, i_Tile);
                if (m_GridInfos[i_Tile].m_CurrentTile != null)
                    m_GridInfos[i_Tile].m_CurrentTile.MoveToPlace(i_Tile, TileInfo.MoveType.Fall);
            }
            else
            {
                // Otherwise the nearest unlocked tile above moves down and its old cell becomes
                // empty, for a later call to fill.
                m_GridInfos[l_Tile].m_CurrentTile.MoveToPlace(i_Tile, TileInfo.MoveType.Fall);
                m_GridInfos[i_Tile].m_CurrentTile = m_GridInfos[l_Tile].m_CurrentTile;
                m_GridInfos[l_Tile].m_CurrentTile = null;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Out-of-range or empty cells give TilePower.None, so callers may probe past the edges.
    /// </summary>
    public TileBoost.TilePower GetTileBoost(int i_Tile)
    {
        if (i_Tile < m_GridInfos.Length && i_Tile >= 0)
        {
            if (m_GridInfos[i_Tile].m_CurrentTile != null)
                return m_GridInfos[i_Tile].m_CurrentTile.m_Power;
        }
        return TileBoost.TilePower.None;
    }

    /// <summary>
    /// TileColor.Count stands for "no tile here"; two empty cells therefore compare equal as
    /// colours.
    /// </summary>
    public TileInfo.TileColor GetTileColor(int i_Tile)
    {
        if (i_Tile < m_GridInfos.Length && i_Tile >= 0)
        {
            if (m_GridInfos[i_Tile].m_CurrentTile != null)
                return m_GridInfos[i_Tile].m_CurrentTile.m_Color;
        }
        return TileInfo.TileColor.Count;
    }

    public bool GetTileFirefly(int i_Tile)
    {
        if (i_Tile < m_GridInfos.Length && i_Tile >= 0)
        {
            if (m_GridInfos[i_Tile].m_CurrentTile != null)
                return m_GridInfos[i_Tile].m_CurrentTile.m_GotFirefly;
        }
        return false;
    }

    /// <summary>
    /// Rejects only a target landing in column 0. E.g. width 8, position 7, distance 1: 8 % 8 = 0,
    /// which returns Count.
    /// </summary>
    public TileInfo.TileColor GetRightNeighbourColor(int i_TilePosition, int i_Distance)
    {
        if ((i_TilePosition + i_Distance)%m_Width != 0)
        {
            return GetTileColor(i_TilePosition + i_Distance);
        }
        return TileInfo.TileColor.Count;
    }

    /// <summary>
    /// Rejects a target in the last column. A negative index gives a negative C# remainder, passes
    /// this test, and is then caught by GetTileColor's range check.
    /// </summary>
    public TileInfo.TileColor GetLeftNeighbourColor(int i_TilePosition, int i_Distance)
    {
        if ((i_TilePosition - i_Distance)%m_Width != m_Width -1)
        {
            return GetTileColor(i_TilePosition - i_Distance);
        }
        return TileInfo.TileColor.Count;
    }

    /// <summary>
    /// GetNeighbours returns only tiled cells, so a match here is always between two real tiles.
    /// </summary>
    public Dictionary<int, Match.Direction> GetMatchingNeighbours(int iTile)
    {
        TileInfo.TileColor l_CurrentColor = GetTileColor(iTile);
        Dictionary<int, Match.Direction> l_Neighbours = GetNeighbours(iTile);
        Dictionary<int, Match.Direction> l_MatchingNeighbours = new Dictionary<int, Match.Direction>();
        foreach (KeyValuePair<int, Match.Direction> l_TilePosDir in l_Neighbours)
        {
            TileInfo.TileColor l_NeighbourColor = GetTileColor(l_TilePosDir.Key);
            if(l_NeighbourColor == l_CurrentColor)
            {
                l_MatchingNeighbours.Add(l_TilePosDir.Key, l_TilePosDir.Value);
            }
        }

        return l_MatchingNeighbours;
    }

    /// <summary>
    /// Returns -1 when the step leaves the board or wraps a row; unlike GetNeighbours, it ignores
    /// whether the cell holds a tile.
    /// </summary>
    public int GetNeighbour(int iTile, Match.Direction i_Direction)
    {
        int l_TileNeigbour = -1;
        switch (i_Direction)
        {
            case Match.Direction.Top:
                if (iTile - m_Width >= 0)
                {
                    l_TileNeigbour = iTile - m_Width;
                }
                break;
            case Match.Direction.Bottom:
                if (iTile + m_Width < m_GridInfos.Length)
                {
                    l_TileNeigbour = iTile + m_Width;
                }
                break;
            case Match.Direction.Left:
                if (iTile - 1 >= 0 && (iTile-1)%m_Width != m_Width-1)
                {
                    l_TileNeigbour = iTile - 1;
                }
                break;
            case Match.Direction.Right:
                if (iTile + 1 < m_GridInfos.Length && (iTile + 1)%m_Width != 0)
                {
                    l_TileNeigbour = iTile + 1;
                }
                break;
        }

        return l_TileNeigbour;
    }

    /// <summary>
    /// Return a Dictionary of Tile Position around Swaped Tile with Neigbour Direction. (Only Neigbour)
    /// </summary>
    /// <returns>Dictionary of Neigbour as 1 Tile Neigbour (if any exist)</returns>
    public Dictionary<int, Match.Direction> GetNeighbours(int iTile)
    {
        Dictionary<int, Match.Direction> l_Neighbours = new Dictionary<int, Match.Direction>(4);

        // An empty or out-of-range centre yields an empty dictionary, and empty neighbours are
        // left out.
        if (iTile >= 0 && iTile < m_GridInfos.Length && m_GridInfos[iTile].m_CurrentTile != null)
        {
            if (iTile - 1 >= 0 && (iTile - 1) % m_Width != m_Width - 1 && m_GridInfos[iTile - 1].m_CurrentTile != null)
            {
                l_Neighbours.Add(iTile - 1, Match.Direction.Left);
            }
            if (iTile + 1 < m_GridInfos.Length && (iTile + 1) % m_Width != 0 && m_GridInfos[iTile + 1].m_CurrentTile != null)
            {
                l_Neighbours.Add(iTile + 1, Match.Direction.Right);
            }
            if (iTile - m_Width >= 0 && m_GridInfos[iTile - m_Width].m_CurrentTile != null)
            {
                l_Neighbours.Add(iTile - m_Width, Match.Direction.Top);
            }
            if (iTile + m_Width < m_GridInfos.Length && m_GridInfos[iTile + m_Width].m_CurrentTile != null)
            {
                l_Neighbours.Add(iTile + m_Width, Match.Direction.Bottom);
            }
        }
        return l_Neighbours;
    }

    /// <summary>
    /// Return a List of the tiles surounding a tile request in a certains radius.
    /// Radius 0 = empty list.
    /// </summary>
    /// <param name="iTile">Tile request to check around</param>
    /// <param name="i_Radius">Radius of tile surounding checks</param>
    /// <returns>List of tile inclueded in the surounding specified.</returns>
    public List<int> GetRadiusNeighbours(int iTile, int i_Radius)
    {
        // Expands ring by ring, only through tiled cells, so empty cells block the spread. The
        // centre is never included.
        List<int> l_Neighbours = new List<int>();
        List<int> l_CheckTile = new List<int>();
        l_CheckTile.Add(iTile);

        for (int iRadius = 0; iRadius < i_Radius; iRadius++)
        {
            List<int> l_Check = new List<int> (l_CheckTile);
            l_CheckTile.Clear();
            foreach (int l_CurTile in l_Check)
            {
                Dictionary<int, Match.Direction>  l_CurTileNeigbours = GetNeighbours(l_CurTile);
                foreach(KeyValuePair<int, Match.Direction> l_TilePosDir in l_CurTileNeigbours)
                {
                    if (l_TilePosDir.Key != iTile && !l_Neighbours.Contains(l_TilePosDir.Key))
                    {
                        l_Neighbours.Add(l_TilePosDir.Key);
                        l_CheckTile.Add(l_TilePosDir.Key);
                    }
                    // Horizontal neighbours of each vertical neighbour are added too, so an open
                    // radius 1 gives 8 cells: 4 orthogonal and 4 diagonal.
                    if(l_TilePosDir.Value == Match.Direction.Top || l_TilePosDir.Value == Match.Direction.Bottom)
                    {
                        foreach (KeyValuePair<int, Match.Direction> l_InnerTilePosDir in GetNeighbours(l_TilePosDir.Key))
                        {
                            if (l_InnerTilePosDir.Value == Match.Direction.Left || l_InnerTilePosDir.Value == Match.Direction.Right)
                            {
                                if (l_InnerTilePosDir.Key != iTile && !l_Neighbours.Contains(l_InnerTilePosDir.Key))
                                {
                                    l_Neighbours.Add(l_InnerTilePosDir.Key);
                                    l_CheckTile.Add(l_InnerTilePosDir.Key);
                                }
                            }
                        }
                    }
                }
            }
        }
        return l_Neighbours;
    }

    /// <summary>
    /// Empty and out-of-board cells report Count, so asking for Count lists every empty cell.
    /// </summary>
    public List<int> GetAllColored(TileInfo.TileColor i_Color)
    {
        List<int> l_AllColored = new List<int>();
        for (int iTile = 0; iTile < m_GridInfos.Length; iTile++)
        {
            if (GetTileColor(iTile) == i_Color)
            {
                l_AllColored.Add(iTile);
            }
        }
        return l_AllColored;
    }

    #region HackRoute
    /// <summary>
    /// Applies exactly one hack step to the cell, through GridInfo.RemoveHackRoute.
    /// </summary>
    void CheckIfHackRoute(int i_Tile)
    {
        m_GridInfos[i_Tile].RemoveHackRoute();
    }

    bool IsHackRoutePart(int i_Tile)
    {
        for (int i = 0; i < m_HackRoute.Count; i++)
        {
            Debug.Log("i_Tile : " + i_Tile + " / m_HackRoute[i] : " + m_HackRoute[i]);
            if (m_HackRoute[i] == i_Tile)
            {
                return true;
            }
        }
        return false;

    }
    #endregion HackRoute

    public void ClearFirefly(int iTile)
    {
        // Locked cells keep their firefly.
        if (iTile >= 0 && iTile < m_GridInfos.Length && m_GridInfos[iTile].m_CurrentTile != null && !m_GridInfos[iTile].m_Locked)
        {
            m_GridInfos[iTile].m_CurrentTile.ClearFirefly();
        }
    }

    /// <summary>
    /// Returns the chosen cell index, or -1 when the roll fails or no cell qualifies.
    /// </summary>
    public int SpawnRandomFirefly()
    {
        // E.g. with 25 percent, a roll of 30 exits and a roll of 10 continues.
        if (Random.Range(0f,100f) > m_FireflyPercentage)
        {
            return -1;
        }
                

        List<int> l_TargetFireflys = new List<int>();


        for (int i = 0; i < m_GridInfos.Length; i++)
        {
            // Candidates are available, unlocked, tiled and powerless cells that are absent from
            // GameBoardManager's matching and removal lists.
            if (m_GridInfos[i].m_IsAvailable && !m_GridInfos[i].m_Locked && m_GridInfos[i].m_CurrentTile != null
                && !GameBoardManager.Instance.m_MatchingPieces.Contains(i) && !GameBoardManager.Instance.m_PiecesToRemove.Contains(i))
            {
                if (m_GridInfos[i].m_CurrentTile.m_Power == TileBoost.TilePower.None)
                {
                    // Skips the cell if adding a firefly would complete three in a column: two
                    // below, two above, or one on each side. Vertical lookups off the board read
                    // as false.
                    bool l_MatchBottom = GetTileFirefly(i + m_Width);

                    bool l_SecondMatchBottom = GetTileFirefly(i + m_Width*2);
                    if (l_MatchBottom && l_SecondMatchBottom)
                    {
                        continue;
                    }

                    bool l_MatchTop = GetTileFirefly(i - m_Width);

                    bool l_SecondMatchTop = GetTileFirefly(i - m_Width * 2);
                    if (l_MatchTop && l_SecondMatchTop)
                    {
                        continue;
                    }

                    // The modulo guards keep horizontal checks in the same row. E.g. width 8, cell
                    // 9: (9 - 2) % 8 = 7 skips the left pair, because 7 lies on the row above.
                    if ((i - 1) % m_Width != m_Width - 1 && (i - 2) % m_Width != m_Width - 1)
                    {
                        bool l_MatchLeft = GetTileFirefly(i - 1);
                        bool l_SecondMatchLeft = GetTileFirefly(i - 2);

                        if (l_MatchLeft && l_SecondMatchLeft)
                        {
                            continue;
                        }
                    }
                    if ((i + 1) % m_Width != 0 && (i + 2) % m_Width != 0)
                    {
                        bool l_MatchRight = GetTileFirefly(i + 1);
                        bool l_SecondMatchRight = GetTileFirefly(i + 2);

                        if (l_MatchRight && l_SecondMatchRight)
                        {
                            continue;
                        }
                    }
                    if ((i - 1) % m_Width != m_Width - 1 && (i + 1) % m_Width != 0)
                    {
                        bool l_MatchLeft = GetTileFirefly(i - 1);
                        bool l_MatchRight = GetTileFirefly(i + 1);

                        if (l_MatchLeft && l_MatchRight)
                        {
                            continue;
                        }
                    }


                    bool l_MatchTopBottom = GetTileFirefly(i - m_Width);
                    bool l_MatchBottomBottom = GetTileFirefly(i + m_Width);


                    if (l_MatchTopBottom && l_MatchBottomBottom)
                    {
                        continue;
                    }
                    if(!GameBoardManager.Instance.m_PiecesToRemove.Contains(i))
                       l_TargetFireflys.Add(i);
                }
            }
        }


        int l_Tile = -1;
        if (l_TargetFireflys.Count > 0)
        {
            // One qualifying cell is picked uniformly; GameBoardManager.ClearPossibility is then
            // called with just that index.
            l_Tile = l_TargetFireflys[Random.Range(0, l_TargetFireflys.Count)];
            m_GridInfos[l_Tile].CreateFirefly();

            List<int> l_NoSearchList = new List<int>();            
            l_NoSearchList.Add(l_Tile);
            GameBoardManager.Instance.ClearPossibility(l_NoSearchList);
        }

        return l_Tile;
    }

    /// <summary>
    /// Recolours up to i_Qty tiles to i_Color and passes the changed indices to
    /// GameBoardManager.ClearPossibility.
    /// </summary>
    public void ChangeRandomToColor(TileInfo.TileColor i_Color, int i_Qty)
    {
        if (i_Qty <= 0)
            return;
        List<int> l_CreatedCandidate = new List<int>(i_Qty);
        int l_TargetCount = 0;
        do
        {
            // The board is rescanned on each pass, so later picks see earlier recolours and cannot
            // be placed to complete a line with them.
            List<int> l_TargetCandidates = new List<int>();
            for (int i = 0; i < m_GridInfos.Length; i++)
            {
                if (m_GridInfos[i].m_IsAvailable && !m_GridInfos[i].m_Locked && m_GridInfos[i].m_CurrentTile != null && 
                    !GameBoardManager.Instance.m_MatchingPieces.Contains(i) && !GameBoardManager.Instance.m_PiecesToRemove.Contains(i))
                {
                    // Tiles already i_Color or NoColor are never picked; the line-of-three checks
                    // below mirror the firefly rules, using colour instead.
                    if (m_GridInfos[i].m_CurrentTile.m_Color != i_Color && m_GridInfos[i].m_CurrentTile.m_Color != TileInfo.TileColor.NoColor)
                    {
                        bool l_MatchBottom = GetTileColor(i + m_Width) == i_Color;

                        bool l_SecondMatchBottom = GetTileColor(i + m_Width*2) == i_Color;

                        if (l_MatchBottom && l_SecondMatchBottom)
                        {
                            continue;
                        }

                        bool l_MatchTop = GetTileColor(i - m_Width) == i_Color;

                        bool l_SecondMatchTop = GetTileColor(i - m_Width * 2) == i_Color;

                        if (l_MatchTop && l_SecondMatchTop)
                        {
                            continue;
                        }


                        if ((i - 1) % m_Width != m_Width - 1 && (i - 2) % m_Width != m_Width - 1)
                        {
                            bool l_MatchLeft = GetTileColor(i - 1) == i_Color;

                            bool l_SecondMatchLeft = GetTileColor(i - 2) == i_Color;

                            if (l_MatchLeft && l_SecondMatchLeft)
                            {
                                continue;
                            }
                        }
                        if ((i + 1) % m_Width != 0 && (i + 2) % m_Width != 0)
                        {
                            bool l_MatchRight = GetTileColor(i + 1) == i_Color;

                            bool l_SecondMatchRight = GetTileColor(i + 2) == i_Color;

                            if (l_MatchRight && l_SecondMatchRight)
                            {
                                continue;
                            }
                        }
                        if ((i - 1) % m_Width != m_Width - 1 && (i + 1) % m_Width != 0)
                        {
                            bool l_MatchLeft = GetTileColor(i - 1) == i_Color;
                            bool l_MatchRight = GetTileColor(i + 1) == i_Color;

                            if (l_MatchLeft && l_MatchRight)
                            {
                                continue;
                            }
                        }

                        bool l_MatchTopBottom = GetTileColor(i - m_Width) == i_Color;
                        bool l_MatchBottomBottom = GetTileColor(i + m_Width) == i_Color;

                        if (l_MatchTopBottom && l_MatchBottomBottom)
                        {
                            continue;
                        }

                        l_TargetCandidates.Add(i);
                    }
                }
            }

            if (l_TargetCandidates.Count > 0)
            {
                int l_RandomIndex = Random.Range(0, l_TargetCandidates.Count);
                int l_RandomPick = l_TargetCandidates[l_RandomIndex];
                m_GridInfos[l_RandomPick].m_CurrentTile.ChangeColor(i_Color);
                l_TargetCandidates.RemoveAt(l_RandomIndex);
                l_CreatedCandidate.Add(l_RandomPick);
            }
            // The loop ends when the quantity runs out or the candidates left after the pick reach
            // 0. E.g. i_Qty 3 with a single candidate recolours one tile and stops.
            i_Qty--;
            l_TargetCount = l_TargetCandidates.Count;
        } while (i_Qty > 0 && l_TargetCount > 0);

        GameBoardManager.Instance.ClearPossibility(l_CreatedCandidate);
    }
}
