/*
 * Holds one board cell's state: its GridType, the tile resting on it and a lock flag, and drives
 * the cell's sprite and hack-route FX animations. Awake caches the PackedSprite and StyleSheet, so
 * it must run before SetInfos or any animation call. The sprite clip played is always the enum
 * name of the current type. RemoveHackRoute moves a cell one step down a fixed chain per hit.
 * DiminishingHackRoute and ForceHackRoute both leave Done and HackRoute cells as they are.
 */
using UnityEngine;

public class GridInfo : MonoBehaviourDravatro
{
    /// <summary>
    /// The numeric values matter because LevelInfos casts level integers straight to this enum, so
    /// renumbering breaks stored levels.
    /// </summary>
    public enum GridType
    {
        Done = 0,

        TodoNormal = 1,

        Star = 5,

        Avatar = 9,

        Block1 = 12,
        Block2 = 13,
        HackRoute = 14,

        NoTile = -1
    }
    
    /// <summary>
    /// Avatar and NoTile cells never hold a tile, so the swap, fall and random-pick code in
    /// LevelInfos skips them.
    /// </summary>
    public bool m_IsAvailable
    {
        get {
            return m_Type != GridType.Avatar
                && m_Type != GridType.NoTile;
        }
    }

    /// <summary>
    /// Null while the cell is empty; RemoveHackRoute reads its m_Position, so the tile must still
    /// be attached when a hack step runs.
    /// </summary>
    [HideInInspector]
    public TileInfo m_CurrentTile;

    GridType m_Type;
    // --------------------------------------------

    public bool m_Locked;
    PackedSprite m_Sprite;
    StyleSheet m_Style;

    public GameObject m_HackRouteStroke;
    public Animation m_FXAnimRef;
    private string m_AnimNameShow = "fxHackRoute_Show";
    private string m_AnimNameHide = "fxHackRoute_Hide";
    private string m_AnimNameGlow = "fxHackRoute_Glow";
    private string m_AnimNameMatch = "fxHackRoute_Match";

    void Awake()
    {
        m_Sprite = GetComponent<PackedSprite>();
        m_Style = GetComponent<StyleSheet>();
    }

    public GridType Type
    {
        get { return m_Type; }
    }

    /// <summary>
    /// Clears the tile reference and retargets the style camera; hidden NoTile and Avatar cells get
    /// no sprite clip.
    /// </summary>
    public void SetInfos(GridType i_Type, Camera i_Camera)
    {
        m_Type = i_Type;
        m_CurrentTile = null;
        m_Style.SetCameraRecursivly(i_Camera);
        if (m_Type != GridType.NoTile && m_Type != GridType.Avatar)
            m_Sprite.PlayAnim(m_Type.ToString());
    }

    public void ShowHackRouteStroke()
    {
        m_HackRouteStroke.SetActive(true);
        m_Style.SetCameraRecursivly(m_Style.oCamera);
    }

    public void HideHackRouteStroke()
    {
        m_HackRouteStroke.SetActive(false);
    }

    public void HackRouteAppears()
    {
        if(m_Type != GridType.NoTile && m_Type != GridType.Avatar)
            m_Sprite.PlayAnim(m_Type.ToString());
    }

    public void PlayShowHackRoute()
    {
        m_FXAnimRef.Play(m_AnimNameShow);
    }

    public void PlayHideHackRoute()
    {
        m_FXAnimRef.Play(m_AnimNameHide);
    }

    /// <summary>
    /// Invoke looks the method up by its name string, so renaming PlayGlowHackRouteWithDelay
    /// silently stops the glow, which starts 0.4 seconds later.
    /// </summary>
    public void PlayGlowHackRoute()
    {
        Invoke("PlayGlowHackRouteWithDelay", 0.4f);
    }

    public void PlayGlowHackRouteWithDelay()
    {
        m_FXAnimRef.Play(m_AnimNameGlow);
    }

    /// <summary>
    /// z is rounded up to a layer, e.g. 2.1 gives zIndex 3; x and y become the left and top
    /// margins.
    /// </summary>
    public void SetStylePosition(Vector3 i_Position)
    {
        m_Style.zIndex = Mathf.CeilToInt(i_Position.z);
        m_Style.Margin_left = i_Position.x;
        m_Style.Margin_top = i_Position.y;
    }

    public void RemoveHackRoute()
    {
        switch (m_Type)
        {
            case GridType.Block2:
                FXManager.Instance.ShowBlockBreak(GameBoardManager.Instance.GetTilePosition(m_CurrentTile.m_Position, GameBoardManager.ZFXPosition));
                if (GameBoardManager.Instance.m_CardMaster == true)
                {
                    if (GameBoardManager.Instance.RemoveHackTile(m_CurrentTile.m_Position) == true)
                    {
                        HideHackRouteStroke();
                        m_FXAnimRef.Play(m_AnimNameMatch);
                        m_Type = GridType.HackRoute;
                        FXManager.Instance.ShowHackCleared(GameBoardManager.Instance.GetTilePosition(m_CurrentTile.m_Position, GameBoardManager.ZFXPosition));
                    }
                    else
                        m_Type = GridType.Done;
                }
                else
                    m_Type = GridType.Block1;
                break;
            case GridType.Block1:
                FXManager.Instance.ShowBlockBreak(GameBoardManager.Instance.GetTilePosition(m_CurrentTile.m_Position, GameBoardManager.ZFXPosition));
                if (GameBoardManager.Instance.m_CardMaster == true)
                {
                    if (GameBoardManager.Instance.RemoveHackTile(m_CurrentTile.m_Position) == true)
                    {
                        HideHackRouteStroke();
                        m_FXAnimRef.Play(m_AnimNameMatch);
                        m_Type = GridType.HackRoute;
                        FXManager.Instance.ShowHackCleared(GameBoardManager.Instance.GetTilePosition(m_CurrentTile.m_Position, GameBoardManager.ZFXPosition));
                    }
                    else
                        m_Type = GridType.Done;
                }
                else
                    m_Type = GridType.TodoNormal;
                break;
            case GridType.TodoNormal:
                if (GameBoardManager.Instance.RemoveHackTile(m_CurrentTile.m_Position) == true)
                {
                    HideHackRouteStroke();
                    m_FXAnimRef.Play(m_AnimNameMatch);
                    m_Type = GridType.HackRoute;
                    FXManager.Instance.ShowHackCleared(GameBoardManager.Instance.GetTilePosition(m_CurrentTile.m_Position, GameBoardManager.ZFXPosition));
                }
                else
                    m_Type = GridType.Done;
                break;
        }

        m_Sprite.PlayAnim(m_Type.ToString());
    }

    /// <summary>
    /// Only the type changes; no clip is played.
    /// </summary>
    public void ForceHackRoute(GridType i_ForcedType)
    {
        if (m_Type != GridType.Done && m_Type != GridType.HackRoute)
        {
            m_Type = i_ForcedType;
        }
    }

    /// <summary>
    /// Returns true only when a RemoveHackRoute step was applied.
    /// </summary>
    public bool DiminishingHackRoute()
    {
        if (m_Type == GridType.HackRoute
            || m_Type == GridType.Done)
        {
            return false;
        }
        else
        {
            RemoveHackRoute();
            return true;
        }
    }

    public void CreateFirefly()
    {
        if (m_CurrentTile != null)
            m_CurrentTile.ChangeToFirefly();
    }
}
