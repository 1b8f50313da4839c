using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Board controller and state machine for one level. Start registers the transitions. A turn runs
/// GridInput, then GridMatcher, GridExploser and GridFaller, and back to GridMatcher until nothing
/// matches. GridVerifier then returns to GridInput, or goes to GridCleaner when no move is left.
/// Most transitions wait for m_TileMovingQty to reach zero.
/// </summary>
public class GameBoardManager : StateMachine4
{
    #region Game Design Configs

    [Serializable]
    public class GameDesignBoard
    {
        public int m_FireflyMaxPower = 3;
    }

    // Mode de jeu niveu (limite tours ou limite temps)
    public enum GameMode
    {
        MoveLimit,
        TimeLimit,
    }

    // Sens du swipe du joueur
    public enum SwipeDir
    {
        Horizontal,
        Vertical
    }

    #endregion

    #region Z Positions

    public const float ZTilePosition = 1f;
    public const float ZGridPosition = 2f;
    public const float ZHidePosition = -0.1f;
    public const float ZFXPosition = -1f;

    #endregion

    #region Receiver States

    // Etats dans lesquels la gameboard peut etre
    public enum States
    {
        GridInput,
        GridMatcher,
        GridVerifier,
        GridExploser,
        GridFaller,
        GridCleaner,
        GridWinner,
        GridLoser,
        GridInitializer,
        GridHackRouteAppears
    }
    // Etat courant de la machine d'etat
    private States m_CurrentState = States.GridInput;

    #endregion

    #region Receiver Events

    // Evenement appele quand un tuile arrete de bouger sur le board
    public event Action<int> OnTileMoveDone;

    // Evenement appele quand une tuile commence a bouger sur le board
    public event Action<int> OnTileMoveBegin;

    // Evenement a appeler quand le Move change
    public event Action<int> OnMoveChanged;

    // Event appele quand le nombre d'etoile change
    public event Action<int> OnStarChanged;

    // Event appele quand le score change
    public event Action<int> OnScoreChanged;

    // Event appele quand le power change
    public event Action<int> OnPowerChanged;

    // Event appele quand le temps restant change
    public event Action<int> OnTimeChanged;

    // Event appele quand le joueur peut doit rejouer
    public event Action<bool> OnPlayerEnabled;

    #endregion

    #region Receiver Misc

    // Singleton de la gameboard
    private static GameBoardManager m_Instance;
    // Numero du niveau en cours
    public int m_CurrentLevel = 0;
    // Indicateur que l'apparition des pirates est fini
    public bool m_HackRouteAppearsDone = false;
    // Singleton d'acces a la gameboard
    public static GameBoardManager Instance
    {
        get { return m_Instance; }
    }

    #endregion

    #region Game Elements

    // Informations du niveau courant
    private LevelInfos m_CurrentLevelInfo;
    // Information du niveau courant
    public LevelInfos CurrentLevelInfo
    {
        get { return m_CurrentLevelInfo; }
    }

    private float m_TileX;
    // Largeur d'une tuile du board
    public float TileX
    {
        get { return m_TileX; }
    }
    // Indicateur du nombre de piraters hackee sur une frame
    public int m_HackClearedInOneShot = 0;
    // Indicateur du nombre de tuiles en mouvement en ce moment
    private int m_TileMovingQty = 0;
    // Dernier movement possible
    public List<int> m_MatchingPieces = new List<int>();
    // Liste des matches possibles sur la gameboard
    public List<Match.MatchEntity> m_PossibilityMatch = new List<Match.MatchEntity>();
    // Liste des pieces a retirer du jeux
    public List<int> m_PiecesToRemove = new List<int>();
    // Indicateur que le dernier move etait valide
    private bool m_LastMoveWorked = false;
    // Dictionnaire des case contenant des power (tuile = activitePower)
    public Dictionary<int, TileBoost> m_PowerToPlay = new Dictionary<int, TileBoost>();
    // Dictionnaire des case a booster (tuile = finalpower)
    public Dictionary<int, TileBoost.TilePower> m_TileToBoost = new Dictionary<int, TileBoost.TilePower>();
    // Seed de la gameboard
    public System.Random m_Random;
    // Valeur de la seed de la gameboard
    public int m_SeedValue;
    // active si on veut reverser si aucun match (exemple en cas de teleportation)
    public bool m_ReverseMoveIfNoMatch = false;
    // Indicateur que les tuiles ont fini de tomber partout
    public bool m_FallingEnd = false;
    // Indicateur du reseed du board à chaque cycle
    public bool m_FirstGeneration = true;
    // Indicateur du master qui gere les action de type carte
    public bool m_CardUsed = false;
    // Indicateur que la carte utilise est bien une carte
    public bool m_CardMaster = false;
    // Indicateur que la carte n'est pas une action
    public bool m_NonActionCardWasUsed = false;
    // indicateur de tuile s'etant teleporter
    public TileInfo m_ToTeleport = null;
    // Nombre de tuiles a hacker dans le niveau courant
    private int m_NumberOfHackedTiles = 0;
    // Indicateur que la Gameboard a generer son avatar
    private bool m_AvatarWasCreated = false;
    // Avatar sur la Gameboard
    public Avatar m_Avatar;

    private bool bStarWaiting;
    private int mTile;

    #endregion

    #region Player-Related Fields

    // Direction du swipe du joueur
    public SwipeDir m_SwipeDir = SwipeDir.Horizontal;
    // Nombre de moves initiaux
    private int m_PlayerMoves = -1;
    // Nombre de moves originaux
    private int m_InitialMoves = -1;
    // Nombre de moves restants pour le joueur
    public int PlayerMoves
    {
        get { return m_PlayerMoves; }
        set { m_PlayerMoves = value; }
    }
    // Nombre de moves utilises
    public int UsedMoves
    {
        get { return m_InitialMoves - m_PlayerMoves; }
    }
    // Nombre d'etoiles obtenu
    private int m_NumberOfStars;
    // Current Power
    private int m_PowerMeter = 0;
    // Current Timer
    // -1f = no limit
    private float m_TimerInitial = -1f;
    public float GetInitialTimer
    {
        get { return m_TimerInitial; }
    }
    // Duree du timer
    // -1f = no limit
    private float m_Timer = -1f;
    public float Timer
    {
        get { return m_Timer; }
        set { m_Timer = value; }
    }
    // Indicateur que le timer est enclanche
    private bool m_TimerCanStart = false;
    // Indicateur que le joueur veut skipper le niveau
    private bool m_SkipLevel = false;

    #endregion

    #region Level-Related Fields

    // Indicateur que le niveau contient une tuile cryptee niveau 1
    private bool m_LevelHasDecryptedTile = false; 
    public bool LevelHasDecryptedTile
    {
        get { return m_LevelHasDecryptedTile; }
    }
    // Indicateur que le niveau contient une tuile cryptee niveau 2
    private bool m_LevelHasDecrypted2Tile = false;
    public bool LevelHasDecrypted2Tile
    {
        get { return m_LevelHasDecrypted2Tile; }
    }
    // Indicateur que le joueur veut recommencer le niveau
    private bool m_ResetLevel = false;

    #endregion

    #region Level Design Parameters

    // Grandeur des tuiles
    public float m_TileSize = 10f;
    // Variables de design du jeux
    public GameDesignBoard m_GameDesign = new GameDesignBoard();

    #endregion

    #region Unity-Related Fields

    // Camera permettant de voir la grille
    public Camera m_GameplayCamera;
    // Emplacement des cartes
    public GameObject m_CardPosition1;
    public GameObject m_CardPosition2;
    public GameObject m_CardPosition3;
    // Camera permettant de voir le Hub
    public Camera m_HudCamera;

    #endregion

    #region Pooling Manager

    public List<PoolInfos> m_ItemsToPool;

    #endregion

    #region Game Actions

    // La carte jouee par l'utilisateur
    public CardManager.Card m_PlayerAction = CardManager.Card.None;

    #endregion

    #region Execution Fields

    public CardManager.Card oLastAction = CardManager.Card.None;

    #endregion

    #region Level reading

    private LevelInfos ReadLevel(int i_LevelID)
    {
        LevelInfos newInfos = new LevelInfos(BoardSaveObject.LoadBoardInGame(i_LevelID));

        return newInfos;
    }

    #endregion

    #region Game Design Variables Returned

    // La puissance maximale des fireflies
    public int FireflyPower { get { return m_GameDesign.m_FireflyMaxPower; } }

    #endregion

    #region Game Elements Returned

    // Etat courant de la machine d'etat
    public States CurrentState { get { return m_CurrentState; } }
    // Nombre d'etoiles obtenues
    public int CurrentStars { get { return m_NumberOfStars; } }

    #endregion

    #region Unity Functions

    private void Awake()
    {
        // Set in Awake so other components can use Instance from their own Start. If two boards
        // exist, the last Awake wins.
        m_Instance = this;
        // Generation de l'indice pour la seed
        m_SeedValue = UnityEngine.Random.Range(0, Int32.MaxValue);
        m_Random = new System.Random(m_SeedValue);

        oLastAction = CardManager.Card.None;
    }

	private void Start ()
    {
        FabricManagerExt.Instance.PlayStinger(FabricManagerExt.SoundEvent.stng_tz_level_start,
                                              FabricManagerExt.SoundEvent.mus_tz_game);
        FabricManagerExt.Instance.AjustVolumeByType(FabricManagerExt.SoundType.music,
                                                    OptionsManager.Instance.MusicVolume, true);
        FabricManagerExt.Instance.AjustVolumeByType(FabricManagerExt.SoundType.sfx,
                                                    OptionsManager.Instance.SFXVolume, true);

        if (CurrentUserManager.Instance != null && CurrentUserManager.Instance.CurrentLevel >= 0)
        {
            // Boards are read at the user's level plus one, so user level 0 loads board 1. Without
            // a user manager or with a negative level, the public field keeps its value.
            m_CurrentLevel = CurrentUserManager.Instance.CurrentLevel + 1;
        }

        // Preparation du pool
        m_ItemsToPool = new List<PoolInfos>(16);
        m_ItemsToPool.Add(new PoolInfos("Gameboard", "Grid", 81));
        m_ItemsToPool.Add(new PoolInfos("Gameboard", "TopHider", 1));
        m_ItemsToPool.Add(new PoolInfos("Gameboard", "Hider", 81));
        m_ItemsToPool.Add(new PoolInfos("Gameboard", "Tile", 81));
        m_ItemsToPool.Add(new PoolInfos("Gameboard", "Firefly", 30));

        // Particules
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXFireflyAppear, 6));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXDeletionTile, 5));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXHackBreak, 5));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXBomb, 15));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXMagnet, 15));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXDeletionChip, 15));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXStarFound, 3));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXBombTile, 3));
        m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXSenseiPunch, 1));

        // Particules de couleur
        foreach (TileInfo.TileColor color in Enum.GetValues(typeof(TileInfo.TileColor)))
        {
            string toAdd = TileInfoExtention.GetExtention(color);

            if (!String.IsNullOrEmpty(toAdd))
            {
                m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXMatchCompletedScore + toAdd, 10));
                m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXTileDestroyedScore + toAdd, 10));
                m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXTileDestroyed + toAdd, 10));
                m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXStallGem + toAdd, 15));
                m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXFireFlyEvolve + toAdd, 25));
                m_ItemsToPool.Add(new PoolInfos(FXManager.Instance.m_FXFolder, FXManager.Instance.m_FXActivatePower + toAdd, 15));
            }
        }

        // On met les hacks a 0
        m_NumberOfHackedTiles = 0;
        // On set le bool pour la creation de l'avatar à false
        m_AvatarWasCreated = false;

        // GetTilePosition, SetAvatarPosition and GenerateTopHider all use m_TileX, so it must be
        // set before the board is generated.
        m_TileX = StyleSheet.GetTileWidth(m_TileSize, m_GameplayCamera);

        if (UIManager.instance == null)
        {
            gameObject.AddComponent<UIManager>();
        }

        // This camera only hits objects on the "Tile" layer, with no distance limit.
        UIManager.instance.AddCamera(m_GameplayCamera, 1 << LayerMask.NameToLayer("Tile"), Mathf.Infinity);
        
        // Initialisation de la machine d'etat
        AddTransition(States.GridInput,         States.GridMatcher,     () => m_TileMovingQty == 0 && m_MatchingPieces.Count > 0);
        // Le board a fini sa premierer generation et aucun move n'est possible On skip le match manager et esperons que le player est cheatcode
        AddTransition(States.GridInput, States.GridWinner, () => m_TileMovingQty == 0 && m_MatchingPieces.Count == 0 && m_NumberOfHackedTiles == 0 || m_SkipLevel);

        // In MoveLimit mode this never fires. Running out of moves is detected from GridMatcher
        // instead.
        AddTransition(States.GridInput, States.GridLoser, () => { return (GetGameMode == GameMode.TimeLimit) ? m_Timer <= 0f : false; } );

        AddTransition(States.GridInput, States.GridMatcher, () => m_NonActionCardWasUsed == true);
        AddTransition(States.GridInput, States.GridCleaner, () => Input.GetKey(KeyCode.Q));    // c
        AddTransition(States.GridInput, States.GridWinner, () => Input.GetKey(KeyCode.W));     // w
        AddTransition(States.GridInput, States.GridLoser, () => Input.GetKey(KeyCode.E));      // l
        AddTransition(States.GridInput, States.GridMatcher, () => Input.GetKey(KeyCode.A));    // m

        // Entered only when there is something to remove, play or boost. Otherwise GridMatcher
        // falls through to winner, loser or verifier.
        AddTransition(States.GridMatcher, States.GridExploser,  () => m_TileMovingQty == 0 && m_MatchingPieces.Count == 0 && (m_PiecesToRemove.Count > 0 || m_PowerToPlay.Count > 0 || m_TileToBoost.Count > 0));

        AddTransition(States.GridMatcher, States.GridWinner, () => m_TileMovingQty == 0 && m_MatchingPieces.Count == 0 && m_NumberOfHackedTiles == 0);
        // The move loss tests for exactly zero. ValidMoveWasMade never decrements below zero, so
        // the count cannot skip past it.
        AddTransition(States.GridMatcher, States.GridLoser,     () => m_TileMovingQty == 0 && m_MatchingPieces.Count == 0 &&
                                                                      (GetGameMode == GameMode.MoveLimit && m_PlayerMoves == 0 || GetGameMode == GameMode.TimeLimit && m_Timer <= 0f));
        AddTransition(States.GridMatcher, States.GridVerifier, () => m_TileMovingQty == 0 && m_MatchingPieces.Count == 0);

        // With no possible match left, GridCleaner clears the plain tiles and GridFaller refills
        // the board.
        AddTransition(States.GridVerifier, States.GridCleaner, () => m_PossibilityMatch.Count == 0);
        AddTransition(States.GridVerifier, States.GridInput, () => m_PossibilityMatch.Count > 0);

        AddTransition(States.GridExploser,      States.GridFaller,      () => m_TileMovingQty == 0 && m_PiecesToRemove.Count == 0);

        AddTransition(States.GridFaller,        States.GridMatcher,     () => m_TileMovingQty == 0 && m_FallingEnd == true);

        AddTransition(States.GridCleaner, States.GridFaller, () => m_TileMovingQty == 0);

        // The board leaves GridInitializer only once m_ItemsToPool is empty. Whatever consumes
        // this list must drain it, and any entry added to it delays the start of the level.
        AddTransition(States.GridInitializer, States.GridHackRouteAppears, () => m_ItemsToPool.Count == 0);
        AddTransition(States.GridHackRouteAppears, States.GridFaller, () => m_HackRouteAppearsDone == true);

        // A win with boosts still pending sends the board back to GridExploser, so remaining
        // powers play out before the end.
        AddTransition(States.GridWinner, States.GridExploser, () => m_PowerToPlay.Count > 0);


        // Etat initial de la board
        SetDefaultState(States.GridInitializer);

        CardManager.Instance.InitCardsForGame(m_CardPosition1.transform.position, m_CardPosition2.transform.position, m_CardPosition3.transform.position);    
	}

    #region U.I Events
    public void UpdateMoves()
    {
        if(OnMoveChanged != null)
        {
            OnMoveChanged(m_PlayerMoves);
        }
    }
    public void StopTimer()
    {
        m_TimerCanStart = false;
    }

    #endregion

    #endregion

    #region Game Creation

    /// <summary>
    /// Order matters. GetGameMode reads m_CurrentLevelInfo, so the level must be read before
    /// choosing between moves and time.
    /// </summary>
    public void VisualInitialization()
    {
        m_CurrentLevelInfo = ReadLevel(m_CurrentLevel);
        m_CurrentLevelInfo.GenerateGrid();

        // m_NumberOfHackedTiles is decremented by RemoveHackTile. Reaching zero is what enables
        // the win transitions out of GridInput and GridMatcher.
        m_NumberOfHackedTiles = m_CurrentLevelInfo.m_HackRoute.Count;

        // Generation du cache sur le dessus
        GenerateTopHider();

        // On met les etoiles par defaut
        SetDefaultStart();
        // On met le power meter par defaut
        SetDefaultPower();
        // On met le score par defaut
        ComboManager.Instance.SetDefaultScore();

        // On met le nombre de moves initiaux ou le temps
        if (GetGameMode == GameMode.MoveLimit)
            SetInitialMoves();
        else
            SetInitialTime();
    }

    public void HackRouteAppears()
    {
        m_CurrentLevelInfo.AppearsHackTile();
    }

    

    // <summary>
    // Nettoyage de la UI
    // </summary>
    private void OnDestroy()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.RemoveCamera(ref m_GameplayCamera);
        }
    }

    // <summary>
    // Mise a jour du timer du niveau
    // </summary>
    protected override void Update()
    {
        base.Update();

        // The timer only runs after StartTimer. At zero it is clamped to 0 and stopped, so the
        // timeout sound plays once. The GridInput to GridLoser transition then picks up m_Timer <=
        // 0.
        if (m_TimerCanStart)
        {
            // On gere le timer
            if (GetGameMode == GameMode.TimeLimit)
            {
                m_Timer -= Time.deltaTime;
                // event / trigger change du temps restant
                OnTimeChanged(Mathf.RoundToInt(m_Timer));
                if (m_Timer <= 0f)
                {
                    FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_timer02);
                    m_TimerCanStart = false;
                    m_Timer = 0f;

                    // event / trigger change du temps restant
                    OnTimeChanged(Mathf.RoundToInt(m_Timer));
                }
            }
        }
    }

    protected override void OnStateChange(int i_From, int i_To)
    {
        base.OnStateChange(i_From, i_To);

        if ((States)i_To == States.GridInput)
        {
            // c'est tour du joueur ?
            if (OnPlayerEnabled != null)
            {
                // m_LastMoveWorked is reported each time GridInput is entered. The flag is only
                // cleared inside the listener check.
                OnPlayerEnabled(m_LastMoveWorked);
                m_LastMoveWorked = false;
            }
        }

        // Updated after the base call, so during base.OnStateChange, CurrentState still holds the
        // previous state.
        m_CurrentState = (States)i_To;
    }

    public int LevelWidth { get { return m_CurrentLevelInfo != null ? m_CurrentLevelInfo.m_Width : 0; } }
    public int LevelLength { get { return m_CurrentLevelInfo != null ? m_CurrentLevelInfo.m_GridInfos.Length : 0; } }

    /// <summary>
    /// Requires a level to be loaded. Unlike LevelWidth, it does not guard against a null
    /// m_CurrentLevelInfo, and the GridInput to GridLoser transition calls it on every check.
    /// </summary>
    public GameMode GetGameMode
    {
        get { return m_CurrentLevelInfo.m_GameMode; }
    }

    public List<int> GetHackRoute
    {
        get { return m_CurrentLevelInfo.m_HackRoute; }
    }

    

    // <summary>
    // Generation du cache sur le dessus du board
    // </summary>
    public void GenerateTopHider()
    {
        GameObject go = PoolManager.Instance.GetObjectForType("TopHider", false);

        // Set la camera recursivement sur le child du gameobject
        go.GetComponent<StyleSheet>().SetCameraRecursivly(m_GameplayCamera);

        // Both branches give the same half-height for a pair of even and odd heights: 8 gives 9/2
        // = 4.5 and 9 gives 4.5. That is half a tile above the center of row 0 as GetTilePosition
        // places it, which is the top edge of the grid.
        float numberTiles = m_CurrentLevelInfo.m_Heigth % 2 == 0 ? (m_CurrentLevelInfo.m_Heigth + 1) / 2f : m_CurrentLevelInfo.m_Heigth / 2f;
        float yPos = numberTiles * m_TileX + StyleSheet.GetTileHeight(50, m_GameplayCamera) / 2.0f;
        go.transform.position = new Vector3(0f, yPos, ZHidePosition);
    }

    // <summary>
    // Generation de Grid Prefabs
    // </summary>
    public GridInfo GenerateGrid(GridInfo.GridType i_Type)
    {
        // Block1 and Block2 both count as a level-one encrypted tile, and Block2 also sets the
        // level-two flag. Both flags are only ever set here.
        if (i_Type == GridInfo.GridType.Block1 || i_Type == GridInfo.GridType.Block2)
        {
            m_LevelHasDecryptedTile = true;
        }

        if (i_Type == GridInfo.GridType.Block2)
        {
            m_LevelHasDecrypted2Tile = true;
        }

        GameObject newGridGo = null;

        // Avatar and NoTile cells take a Hider from the pool instead of a Grid.
        if (i_Type == GridInfo.GridType.Avatar || i_Type == GridInfo.GridType.NoTile)
            newGridGo = PoolManager.Instance.GetObjectForType("Hider", false);
        else
            newGridGo = PoolManager.Instance.GetObjectForType("Grid", false);

        GridInfo toReturn = newGridGo.GetComponent<GridInfo>();
        toReturn.SetInfos(i_Type, m_GameplayCamera);

        // Only the first Avatar cell creates the avatar. It is instantiated from Resources under
        // "Gameboard/Avatar_" plus the selected avatar name, not taken from the pool.
        if (i_Type == GridInfo.GridType.Avatar && !m_AvatarWasCreated)
        {
            // On met le bool a true pour indiquer que l'avatar a ete op
            m_AvatarWasCreated = true;

            GameObject avatar = Instantiate(Resources.Load("Gameboard/Avatar_" + CardManager.Instance.SelectedAvatar.ToString())) as GameObject;

            m_Avatar = avatar.GetComponent<Avatar>();
        }

        return toReturn;
    }

    // <summary>
    // Nettoyage logique des tiles dans la grille
    // </summary>
    public void CleanGrid()
    {
        // Desactivation du lock des grilles qui sont pas lockee
        foreach (GridInfo gridInfo in m_CurrentLevelInfo.m_GridInfos)
        {
            // Plain tiles are destroyed and their cells unlocked. Cells keeping a boosted tile
            // stay locked so the refill falls around them.
            gridInfo.m_Locked = false;

            if (gridInfo.m_CurrentTile != null && gridInfo.m_CurrentTile.m_Power == TileBoost.TilePower.None)
            {
                Destroy(gridInfo.m_CurrentTile.gameObject);

                gridInfo.m_CurrentTile = null;
            }
            else
                gridInfo.m_Locked = true;
        }

        // On vide liste
        m_PiecesToRemove.Clear();
        m_MatchingPieces.Clear();
        m_PowerToPlay.Clear();
        m_PossibilityMatch.Clear();
        m_ReverseMoveIfNoMatch = false;
        // Setting m_FirstGeneration makes the refill avoid colors that would match immediately.
        m_FirstGeneration = true;
        
        HUDManager.Instance.ShowPowerDrain();
    }

    // <summary>
    // Force la carte a changer sa gridInfo en pirate
    // </summary>
    public void ForceHackRoute(int iTile, GridInfo.GridType i_ForcedType)
    {
        // Out-of-range indices are ignored.
        if (iTile < 0 || iTile >= m_CurrentLevelInfo.m_GridInfos.Length)
        {
            return;
        }

        m_CurrentLevelInfo.m_GridInfos[iTile].ForceHackRoute(i_ForcedType);
    }

    public void DiminishingHackRoute(int iTile)
    {
        if (iTile < 0 || iTile >= m_CurrentLevelInfo.m_GridInfos.Length)
        {
            return;
        }

        // Completing a hack-route step also completes the pending card action.
        if (m_CurrentLevelInfo.m_GridInfos[iTile].DiminishingHackRoute())
        {
            OneShotActionDone();
        }
    }

    public bool RemoveHackTile(int iTile)
    {
        // Only indices on the hack route count. m_HackClearedInOneShot is not reset here, so every
        // clear from the 4th through the 8th notifies the 4-clear item, and every clear from the
        // 9th on notifies the 9-clear item.
        if (m_CurrentLevelInfo.m_HackRoute.Contains(iTile))
        {
            m_NumberOfHackedTiles--;
            m_HackClearedInOneShot++;

            if (m_HackClearedInOneShot >= 9)
            {
                QuantityBasedStruct structToSend = new QuantityBasedStruct(AchievementConfig.ITEM.HACK_ROUTE_CLEARED_9, 1000, 0);
                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, structToSend);
            }
            else if (m_HackClearedInOneShot >= 4)
            {
                QuantityBasedStruct structToSend = new QuantityBasedStruct(AchievementConfig.ITEM.HACK_ROUTE_CLEARED_4, 1000, 0);
                AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED, AchievementConfig.GROUP.TEST, structToSend);
            }

            return true;
        }

        return false;
    }

    public void SetHackRouteStrokeTile()
    {
        List<int> hackRoute = GetHackRoute;

        // Hack route indices are used without a bounds check, so they must lie inside the grid.
        for (int i = 0, c = hackRoute.Count; i < c; ++i)
        {
            m_CurrentLevelInfo.m_GridInfos[hackRoute[i]].ShowHackRouteStroke();
        }
    }

    #endregion

    #region Game Moves

    // <summary>
    // Definition des mouvements initiaux
    // </summary>
    public void SetInitialMoves()
    {
        // Keeps the starting count so UsedMoves can be derived. With 20 initial moves and 14 left,
        // UsedMoves is 6.
        m_PlayerMoves = m_CurrentLevelInfo.m_MoveLimit;
        m_InitialMoves = m_PlayerMoves;

        // event / trigger quand move est modifie
        if (OnMoveChanged != null)
        {
            OnMoveChanged(m_PlayerMoves);
        }
    }

    // <summary>
    // Definition du timer initial
    // </summary>
    public void SetInitialTime()
    {
        m_Timer = m_CurrentLevelInfo.m_TimeLimit;
        m_TimerInitial = m_Timer;

        // event / trigger change du temps restant
        if (OnTimeChanged != null)
        {
            OnTimeChanged((int)m_Timer);
        }
    }

    public void StartTimer()
    {
        m_TimerCanStart = true;
    }

    /// <summary>
    /// Moves never go below zero. A firefly spawns after every valid move, even when no moves
    /// remain.
    /// </summary>
    public void ValidMoveWasMade()
    {
        m_LastMoveWorked = true;

        // S'il reste des mouvement on fait decrementer
        if (m_PlayerMoves > 0)
        {
            m_PlayerMoves--;
            // event / trigger quand move est modifie
            if (OnMoveChanged != null)
            {
                OnMoveChanged(m_PlayerMoves);
            }
        }
        
        SpawnRandomFirefly();
    }

    public void RefillTimeOrMoves()
    {
        if (GetGameMode == GameMode.MoveLimit)
        {
            // Rajout de 4 moves chanceux et on incrémente le compteur
            if (m_PlayerMoves >= 0)
            {
                m_PlayerMoves += 4;

                // event / trigger quand move est modifie
                if (OnMoveChanged != null)
                {
                    OnMoveChanged(m_PlayerMoves);
                }
            }
        }
        else if (GetGameMode == GameMode.TimeLimit)
        {
            // Adds 20 seconds with no upper limit.
            m_Timer += 20f;

            // event / trigger change du temps restant
            if (OnTimeChanged != null)
            {
                OnTimeChanged(Mathf.RoundToInt(m_Timer));
            }
        }
    }

    #endregion
    #region UI - related functions

    public void ReturnToMenu()
    {
        // On enlève le dernier state de Noodle back (PLAYING State)
        NoodleBackHandler.popState(NoodleBackHandler.NoodleBackState.PLAYING);
        ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.WorldMapScreen);
    }

    public void LoadNextLevel()
    {
        // Raises the user's level, then reloads the scene. Start maps that level to the next
        // board.
        CurrentUserManager.Instance.SetLevelToPlay(CurrentUserManager.Instance.CurrentLevel + 1);
        RestartLevel();
    }

    public void RestartLevel()
    {
        // On recommence le level
        m_ResetLevel = true;
        ApplicationManager.Instance.LoadLevel("GameBoard");
    }

    public void SkipLevel()
    {
        m_SkipLevel = true;
        // Tops the stars up to three, with one sound per star added, and m_SkipLevel triggers the
        // win from GridInput.
        while (m_NumberOfStars < 3)
            AddStar();
        ComboManager.Instance.SetDefaultScore();
    }

    #endregion

    #region Game Elements

    // <summary>
    // Ajout d'une etoile
    // </summary>
    public void AddStar()
    {
        FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_star);
        m_NumberOfStars++;
        // event / trigger quand etoile ajoute
        if (OnStarChanged != null)
        {
            OnStarChanged(m_NumberOfStars);
        }
    }

    // <summary>
    // Definit le depart des etoiles
    // </summary>
    public void SetDefaultStart()
    {
        m_NumberOfStars = 0;
        // event / trigger quand etoile ajoute
        if (OnStarChanged != null)
        {
            OnStarChanged(m_NumberOfStars);
        }
    }

    // <summary>
    // Ajout dun nombre de power
    // </summary>
    public void AddPower(int i_PowerToAdd)
    {
        CardManager.Instance.AddEnergyToCards(i_PowerToAdd);
    }

    // <summary>
    // Enleve une power donnee
    // </summary>
    public void RemovePower(int i_PowerToRemove)
    {
        // Only an upper clamp of 100 applies. A negative argument raises the meter up to 100,
        // while a positive one can take it below zero.
        m_PowerMeter -= i_PowerToRemove;
        if (m_PowerMeter > 100)
        {
            m_PowerMeter = 100;
        }
        // event / trigger quand le power change
        if (OnPowerChanged != null)
        {
            OnPowerChanged(m_PowerMeter);
        }
    }

    // <summary>
    // Definit le depart du power
    // </summary>
    public void SetDefaultPower()
    {
        m_PowerMeter = 0;
        // event / trigger quand le power change
        if (OnPowerChanged != null)
        {
            OnPowerChanged(m_PowerMeter);
        }
    }

    // <summary>
    // Recupere la position correspondante à un index de tuile
    // </summary>
    public Vector3 GetTilePosition(int i_Tile, float i_Z)
    {
        // Example with width 8, height 8 and m_TileX 1. Tile 10 is column 2, row 1. x = (2-4)*1 +
        // 0.5 = -1.5 and y = (1-4)*-1 = 3. A negative index stands for the buffer row above the
        // grid and must be at least -width. Tile -3 maps to column 5, row 0, then gains one tile
        // of height: y = 4 + 1 = 5.
        float bonus = 0;
        // On determine si la tuile est un buffer ou une tuile reel
        if (i_Tile < 0)
        {
            i_Tile += m_CurrentLevelInfo.m_Width;
            bonus = m_TileX;
        }

        float x = ((i_Tile % m_CurrentLevelInfo.m_Width) - m_CurrentLevelInfo.m_Width / 2) * m_TileX;
        // Even widths have no center column, so everything shifts by half a tile. With width 9,
        // column 4 sits at x 0.
        x += m_CurrentLevelInfo.m_Width % 2 == 0 ? m_TileX / 2f : 0;
        float y = ((i_Tile / m_CurrentLevelInfo.m_Width) - m_CurrentLevelInfo.m_Heigth / 2) * -m_TileX;
        y += bonus;
        Vector3 position = new Vector3(x, y, i_Z);

        return position;
    }

    public void SetAvatarPosition(int i_Tile)
    {
        float bonus = 0;
        
        if (i_Tile < 0)
        {
            i_Tile += m_CurrentLevelInfo.m_Width;
            bonus = m_TileX;
        }
        
        // The avatar sits half a tile right of and below the cell center.
        float avatarX = ((i_Tile % m_CurrentLevelInfo.m_Width) - m_CurrentLevelInfo.m_Width / 2) * m_TileX;
        avatarX += (m_TileX / 2f) + (m_CurrentLevelInfo.m_Width % 2 == 0 ? m_TileX / 2f : 0);
        float avatarY = ((i_Tile / m_CurrentLevelInfo.m_Width) - m_CurrentLevelInfo.m_Heigth / 2) * -m_TileX;
        avatarY += bonus;
        avatarY -= m_TileX/2f;
        
        m_Avatar.SetAvatar(new Vector3(avatarX, avatarY, 1f), m_GameplayCamera);
    }

    // <summary>
    // Generation d'une nouvelle tuile en reprenant les infos de chance du jeu
    // </summary>

    public TileInfo GenerateTile(int i_Tile, int i_FuturePosition)
    {
        GameObject go = PoolManager.Instance.GetObjectForType("Tile", false);
        TileInfo newTile = go.GetComponent<TileInfo>();

        // Recuperation de la liste des colors
        List<TileInfo.TileColor> idColor = new List<TileInfo.TileColor>();
        for (int i = 0; i < (int)TileInfo.TileColor.Count; i++)
        {
            idColor.Add((TileInfo.TileColor)i);
        }

        // Condition regardant si c'est la premiere generation
        if (m_FirstGeneration)
        {
            // Verification des colonnes
            TileInfo.TileColor color = GetTileColor(i_FuturePosition + m_CurrentLevelInfo.m_Width);
            TileInfo.TileColor color2 = GetTileColor(i_FuturePosition + (m_CurrentLevelInfo.m_Width * 2));
            // Si les couleurs sont les mêmes alors on retire la couleur
            if (color == color2 && idColor.Contains(color))
                idColor.Remove(color);

            // Verification gauche
            color = GetLeftNeighbourColor(i_FuturePosition, 1);
            color2 = GetLeftNeighbourColor(i_FuturePosition, 2);
            // Si les couleurs sont les mêmes alors on retire la couleur
            if (color == color2 && idColor.Contains(color))
                idColor.Remove(color);

            // Verification droite
            color = GetRightNeighbourColor(i_FuturePosition, 1);
            color2 = GetRightNeighbourColor(i_FuturePosition, 2);
            // Si les couleurs sont les mêmes alors on retire la couleur
            if (color == color2 && idColor.Contains(color))
                idColor.Remove(color);

            // Verification des deux cotes
            color = GetLeftNeighbourColor(i_FuturePosition, 1);
            color2 = GetRightNeighbourColor(i_FuturePosition, 1);
            // Si les couleurs sont les mêmes alors on retire la couleur
            if (color == color2 && idColor.Contains(color))
                idColor.Remove(color);
        }

        // m_Random is seeded from m_SeedValue, so tile colors repeat for the same seed.
        // ChangeRandomColors draws from UnityEngine.Random and is outside that sequence.
        newTile.SetInfo(i_Tile, idColor[m_Random.Next(0, idColor.Count)], m_GameplayCamera);

        Vector3 newTilePosition = GetTilePosition(i_Tile, ZTilePosition);

        // Scans down the column from the future cell until it finds a tile or reaches the last
        // row. If that tile sits higher than the computed spawn point, the new tile is placed one
        // tile above it so falling tiles never overlap. With m_TileX 1 and the tile found at y
        // 4.0, the new tile starts at y 5.0.
        int indexTile = i_FuturePosition;
        // Verification de toutes les tiles verticalement a partir de la cell de la futur position
        for (; (m_CurrentLevelInfo.m_GridInfos[indexTile].m_CurrentTile == null) && indexTile + m_CurrentLevelInfo.m_Width < m_CurrentLevelInfo.m_GridInfos.Length; indexTile += m_CurrentLevelInfo.m_Width) ;

        // La tuile a recuperer sur la board (tout en haut)
        if (m_CurrentLevelInfo.m_GridInfos[indexTile].m_CurrentTile != null)
        {
            // Si l'on tombe sur une tuile
            if (m_CurrentLevelInfo.m_GridInfos[indexTile].m_CurrentTile.transform.position.y + m_TileX > newTilePosition.y)
                newTilePosition.y = m_CurrentLevelInfo.m_GridInfos[indexTile].m_CurrentTile.transform.position.y + m_TileX;
        }

        newTile.transform.position = newTilePosition;

        return newTile;
    }

    public void PlayShowHackRoute(int i_Tile)
    {
        m_CurrentLevelInfo.m_GridInfos[i_Tile].PlayShowHackRoute();
    }

    public void PlayHideHackRoute(int i_Tile)
    {
        m_CurrentLevelInfo.m_GridInfos[i_Tile].PlayHideHackRoute();
    }

    public void PlayGlowHackRoute(int i_Tile)
    {
        m_CurrentLevelInfo.m_GridInfos[i_Tile].PlayGlowHackRoute();
    }

    public void LockGrid(int iTile)
    {
        // A locked tile is removed from the move hints and forced into m_MatchingPieces so it gets
        // matched.
        m_CurrentLevelInfo.LockGrid(iTile);

        // Suppresion des tuiles possibles dans la liste (si la tuile est lockee, elle dans dans le logo "secret")
        // et obliger a match cette tuile
        List<int> tilesToClear = new List<int>(1);
        tilesToClear.Add(iTile);
        ClearPossibility(tilesToClear);
        m_MatchingPieces.Add(iTile);
    }

    public void UnLockGrid(int iTile)
    {
        m_CurrentLevelInfo.UnLockGrid(iTile);
    }

    public void DestroyTile(int iTile)
    {
        m_CurrentLevelInfo.DestroyTile(iTile);
    }

    public void PrepareBoost(int i_Tile, TileBoost.TilePower i_Power)
    {
        // Keeps the strongest boost per tile, using the TilePower enum order.
        if (m_TileToBoost.ContainsKey(i_Tile))
        {
            // On choisis le boost le plus grand
            if (m_TileToBoost[i_Tile] < i_Power)
                m_TileToBoost[i_Tile] = i_Power;
        }
        else
            m_TileToBoost.Add(i_Tile, i_Power);
    }

    public void BoostTile(int i_Tile, TileBoost.TilePower i_Power)
    {
        m_CurrentLevelInfo.BoostTile(i_Tile, i_Power);
    }

    public bool FallTile(int iTile)
    {
        return m_CurrentLevelInfo.FallTile(iTile);
    }

    public bool SwapTiles(int currentTile, int otherTile)
    {
        return m_CurrentLevelInfo.SwapTiles(currentTile, otherTile);
    }

    public void ReverseSwap()
    {
        m_CurrentLevelInfo.ReverseSwap();
    }

    public void ShowHint(int iTile)
    {
        m_CurrentLevelInfo.ShowHint(iTile);
    }

    /// <summary>
    /// Recolors up to 10 tiles, fewer if there are not enough candidates. Candidates must hold a
    /// tile, carry no boost, not already have the new color, and not be pending removal. Each pick
    /// is removed from the candidates, so no tile is picked twice.
    /// </summary>
    public void ChangeRandomColors(TileInfo.TileColor i_NewColor)
    {
        // On recupere la liste des tuiles touchee
        List<int> goodIndex = new List<int>(m_CurrentLevelInfo.m_GridInfos.Length);

        // On boucle toutes les tuiles de la gameboard
        for (int i = 0; i < m_CurrentLevelInfo.m_GridInfos.Length; i++)
        {
            // Check que c'est une bonne tile
            if (m_CurrentLevelInfo.m_GridInfos[i].m_CurrentTile != null
                && GetTileBoost(i) == TileBoost.TilePower.None
                && GetTileColor(i) != i_NewColor
                && !m_PiecesToRemove.Contains(i))
                goodIndex.Add(i);
        }

        // On recupere 10 tuiles random parmi toutes ces gridinfos
        List<int> toChange = new List<int>();
        for (int i = 0; i < 10 && goodIndex.Count > 0; i++)
        {
            int toAdd = UnityEngine.Random.Range(0, goodIndex.Count);

            m_CurrentLevelInfo.m_GridInfos[goodIndex[toAdd]].m_CurrentTile.ChangeColor(i_NewColor);
            toChange.Add(goodIndex[toAdd]);
            // Recolored tiles are queued for matching and dropped from the move hints.
            m_MatchingPieces.Add(goodIndex[toAdd]);

            goodIndex.RemoveAt(toAdd);
        }

        ClearPossibility(toChange);
    }

    #endregion

    #region Event Handlers

    // <summary>
    // Regular notification when a tile starts moving.
    // </summary>
    public void NotifyTileBeginMove(int i_Tile)
    {
        // incremente nb de tuiles en mouvement
        m_TileMovingQty++;
        if (OnTileMoveBegin != null)
        {
            OnTileMoveBegin(i_Tile);
        }
    }

    // <summary>
    // Regular notification when a tile stop moving.
    // </summary>
    public void NotifyTileEndMove(int i_Tile)
    {
        // decremente nb de tuiles en mouvement
        m_TileMovingQty--;
        if (OnTileMoveDone != null)
        {
            OnTileMoveDone(i_Tile);
        }
    }

    #endregion

    #region Pieces Methods

    // <summary>
    // Renvoie la boost de la gridinfo de la tuile
    // </summary>
    public TileBoost.TilePower GetTileBoost(int i_Tile)
    {
        return m_CurrentLevelInfo.GetTileBoost(i_Tile);
    }

    // <summary>
    // Renvoie la couleur de la gridinfo de la tuile
    // </summary>
    public TileInfo.TileColor GetTileColor(int i_Tile)
    {
        return m_CurrentLevelInfo.GetTileColor(i_Tile);
    }

    // <summary>
    // Permet de recuperer la couleur du voisin de droite de la tile à connaître
    // </summary>
    // <param name="i_TilePosition">
    // Tile à connaître les voisins de droite
    // </param>
    public TileInfo.TileColor GetRightNeighbourColor(int i_TilePosition, int i_Distance)
    {
        return m_CurrentLevelInfo.GetRightNeighbourColor(i_TilePosition, i_Distance);
    }

    // <summary>
    // Permet de recuperer la couleur du voisin de gauche de la tile à connaître
    // </summary>
    // <param name="i_TilePosition">
    // Tile à connaître les voisins de gauche
    // </param>
    public TileInfo.TileColor GetLeftNeighbourColor(int i_TilePosition, int i_Distance)
    {
        return m_CurrentLevelInfo.GetLeftNeighbourColor(i_TilePosition, i_Distance);
    }

    // <summary>
    // Met toutes les fireflies du board a clear
    // </summary>
    public void ClearAllFirefly()
    {
        for (int i = 0; i < LevelLength; i++)
        {
            m_CurrentLevelInfo.ClearFirefly(i);
        }
    }

    // <summary>
    // Spawn une firefly sur une case random
    // </summary>
    public void SpawnRandomFirefly()
    {
        // An index of -1 means no firefly was spawned.
        int index = m_CurrentLevelInfo.SpawnRandomFirefly();

        if (index != -1)
        {
            // Suppresion des tuiles possibles dans la liste (si la tuile est lockee, elle dans dans le logo "secret")
            // et obliger a match cette tuile
            List<int> tilesToClear = new List<int>(1);
            tilesToClear.Add(index);
            ClearPossibility(tilesToClear);
        }
    }

    public bool IsLocked(int i_Tile)
    {
        // Out-of-range indices report unlocked.
        if (i_Tile < 0 || i_Tile >= m_CurrentLevelInfo.m_GridInfos.Length)
        {
            return false;
        }

        return m_CurrentLevelInfo.m_GridInfos[i_Tile].m_Locked;
    }

    public bool GetFirefly(int i_Tile)
    {
        // Out-of-range or empty cells report no firefly.
        if (i_Tile < 0 || i_Tile >= m_CurrentLevelInfo.m_GridInfos.Length
            || m_CurrentLevelInfo.m_GridInfos[i_Tile].m_CurrentTile == null)
        {
            return false;
        }

        return m_CurrentLevelInfo.m_GridInfos[i_Tile].m_CurrentTile.m_FireflyTransform != null;
    }

    public void ClearPossibility(List<int> i_Tiles)
    {
        foreach (int toClear in i_Tiles)
        {
            // On boucle sur la liste de match possibe pour verifier que le tile ou un de ses voisins n'est pas present (cahce du logo de lock)
            for (int i = m_PossibilityMatch.Count - 1; i >= 0; i--)
            {
                if (m_PossibilityMatch[i].m_TileToMove == toClear || m_PossibilityMatch[i].m_MatchingTiles.Contains(toClear))
                    m_PossibilityMatch.RemoveAt(i);
            }
        }
    }

    public int GetNeighbour(int iTile, Match.Direction i_Direction)
    {
        return m_CurrentLevelInfo.GetNeighbour(iTile, i_Direction);
    }

    public Dictionary<int, Match.Direction> GetNeighbours(int iTile)
    {
        return m_CurrentLevelInfo.GetNeighbours(iTile);
    }

    public Dictionary<int, Match.Direction> GetMatchingNeighbours(int iTile)
    {
        return m_CurrentLevelInfo.GetMatchingNeighbours(iTile);
    }

    public List<int> GetRadiusNeighbours(int iTile, int i_Radius)
    {
        return m_CurrentLevelInfo.GetRadiusNeighbours(iTile, i_Radius);
    }

    public List<int> GetAllColored(TileInfo.TileColor i_Color)
    {
        return m_CurrentLevelInfo.GetAllColored(i_Color);
    }

    #endregion

    #region Game Actions

    // La carte jouee par l'utilisateur
    public CardManager.Card PlayerAction
    {
        get { return m_PlayerAction; }
    }

    public void PlayOneShotAction(CardManager.Card i_Action)
    {
        m_PlayerAction = i_Action;
    }

    /// <summary>
    /// Records the action in oLastAction, then clears it. Cards without a case play no sound.
    /// </summary>
    public void OneShotActionDone()
    {
        switch (m_PlayerAction)
        {
            case CardManager.Card.Meditate:
                // Meditate sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_meditate);
                break;
            case CardManager.Card.FirePunch:
            case CardManager.Card.SenseiPunch:
                // FirePunch sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_firepunch);
                break;
            case CardManager.Card.LevelUp:
                // LevelUp sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_levelup);
                break;
            case CardManager.Card.Growth:
                // Growth sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_growth);
                break;
            case CardManager.Card.Crush:
                // Crush sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_crush);
                break;
            case CardManager.Card.MonkeyStrike:
                // MonkeyStrike sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_monkeystrike);
                break;
            case CardManager.Card.BatchDelete:
                // BatchDelete sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_batchdelete);
                break;
            case CardManager.Card.Debugg:
                // Debugg sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_debugg);
                break;
            case CardManager.Card.Teleport:
                // Teleport sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_teleport);
                break;
            case CardManager.Card.QuakeStomp:
                // QuakeStomp sound
                FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pc_tz_quakestomp);
                break;
        }

        oLastAction = m_PlayerAction;
        m_PlayerAction = CardManager.Card.None;
        CardManager.Instance.ActionCompleted();
    }

    public void CancelAction()
    {
        m_PlayerAction = CardManager.Card.None;
        m_ToTeleport = null;
    }

    /// <summary>
    /// Queues every boosted tile for matching and marks the action as QuakeStomp.
    /// </summary>
    public void ActivateAllBoost()
    {
        int c = 0;
        for (int i = 0; i < LevelLength; ++i)
        {
            if (GetTileBoost(i) != TileBoost.TilePower.None)
            {
                m_MatchingPieces.Add(i);
                ++c;
            }
        }

        m_PlayerAction = CardManager.Card.QuakeStomp;
    }

    public void ChangeColorsTo(TileInfo.TileColor i_Color)
    {
        // Recolors tiles and completes the action in one step.
        m_CurrentLevelInfo.ChangeRandomToColor(i_Color, 5);
        OneShotActionDone();
    }

    public void ChangeTileColor(int i_tile, TileInfo.TileColor i_Color)
    {
        Debug.Log("tile to change: " + i_tile);
        m_CurrentLevelInfo.m_GridInfos[i_tile].m_CurrentTile.ChangeColor(i_Color);
    }

    public void ShowEndGamePopup(bool i_Win)
    {
        // The coroutine is tied to this MonoBehaviour and stops if the board object is destroyed
        // or disabled.
        StartCoroutine(ShowEndPopup(i_Win));
        CardManager.Instance.StopFx();
    }

    // Coroutine de presentation d'écran de fin
    private IEnumerator ShowEndPopup(bool i_Win)
    {
        bool bHighestLevel = false;

        Debug.Log("Current : " + CurrentUserManager.Instance.CurrentLevel + " / HighestSuccessedLevel : " + CurrentUserManager.Instance.HighestSuccessedLevel);

		#region Unclock Characters

        // Verification du unclock des personnages
        // Variables
        bool bUnclockChars = false;
        int charToShow = 0;

        // Avatar unlocks are checked only on a win that beats the highest level passed. The check
        // compares availability at the previous best level with the current level. If several
        // avatars unlock together, the last one checked decides charToShow.
        if (CurrentUserManager.Instance.CurrentLevel > CurrentUserManager.Instance.HighestSuccessedLevel && i_Win)
        {
            bHighestLevel = true;

            // Check de tous les personnages pour savoir s'ils sont nouveaux ou non
            bool bHadUnlock_1 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.HighestSuccessedLevel, CardManager.Avatar.Monkey);
            bool bHadUnlock_2 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.HighestSuccessedLevel, CardManager.Avatar.Fox);
            bool bHadUnlock_3 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.HighestSuccessedLevel, CardManager.Avatar.Lion);
            bool bHadUnlock_4 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.HighestSuccessedLevel, CardManager.Avatar.Porcupine);
            bool bHadUnlock_5 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.HighestSuccessedLevel, CardManager.Avatar.Hawk);

            bool bISUnlock_1 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.CurrentLevel, CardManager.Avatar.Monkey);
            bool bISUnlock_2 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.CurrentLevel, CardManager.Avatar.Fox);
            bool bISUnlock_3 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.CurrentLevel, CardManager.Avatar.Lion);
            bool bISUnlock_4 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.CurrentLevel, CardManager.Avatar.Porcupine);
            bool bISUnlock_5 = CardManager.Instance.IsAvatarAvailable(CurrentUserManager.Instance.CurrentLevel, CardManager.Avatar.Hawk);

            if (!bHadUnlock_1 && bISUnlock_1)
            {
                bUnclockChars = true;
                charToShow = 0;
            }

            if (!bHadUnlock_2 && bISUnlock_2)
            {
                bUnclockChars = true;
                charToShow = 1;
            }

            if (!bHadUnlock_3 && bISUnlock_3)
            {
                bUnclockChars = true;
                charToShow = 2;
            }

            if (!bHadUnlock_4 && bISUnlock_4)
            {
                bUnclockChars = true;
                charToShow = 3;
            }

            if (!bHadUnlock_5 && bISUnlock_5)
            {
                bUnclockChars = true;
                charToShow = 4;
            }
        }

        #endregion

        // Gestion du score final
        int finalScore = ComboManager.Instance.CurrentScore;
        // A time limit takes precedence over a move limit. The cast truncates: 12.7 seconds left
        // adds 2540, and 5 moves left adds 5000.
        if (m_CurrentLevelInfo.m_TimeLimit > 0)
        {
            finalScore += (int)(m_Timer * 200);
        }
        else if (m_CurrentLevelInfo.m_MoveLimit > 0)
        {
            finalScore += m_PlayerMoves * 1000;
        }
        ComboManager.Instance.CurrentScore = finalScore;

        // On met le nombre d'etoiles en ce moment
        if (finalScore >= CurrentLevelInfo.m_1Star && CurrentStars < 1)
        {
            Instance.AddStar();
        }
        if (finalScore >= CurrentLevelInfo.m_2Star && CurrentStars < 2)
        {
            Instance.AddStar();
        }
        if (finalScore >= CurrentLevelInfo.m_3Star && CurrentStars < 3)
        {
            Instance.AddStar();
        }

        if (i_Win)
        {
            // Enregistrement du score
            CurrentUserManager.Instance.RegisterHighScore(CurrentUserManager.Instance.CurrentLevel, ComboManager.Instance.CurrentScore, CurrentStars);

            // Log progression level
            FlurryManager.Instance.LogEvent("Level" + CurrentUserManager.Instance.CurrentLevel + "_Complete");
        }
        else
            FlurryManager.Instance.LogEvent("Level" + CurrentUserManager.Instance.CurrentLevel + "_Failed");


        // The result popup appears 1.5 seconds after the score is settled. It is assumed to be a
        // ResultPopup.
        yield return new WaitForSeconds(1.5f);
        PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.ResultPopup);

        ResultPopup popup = PopupManager.Instance.m_CurrentPopup as ResultPopup;
        popup.Init(i_Win, bUnclockChars, charToShow, bHighestLevel);
    }

    #endregion
}
