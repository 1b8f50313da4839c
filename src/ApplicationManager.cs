/*
 * Runs one persistent manager that moves the app between UI screens and whole scenes. A request
 * (LoadScreen, LoadLevel, LoadPreviousScreen) records its target in m_NextScreenToShow or
 * m_LevelToLoad, locks input and usually starts a transition. OnChangeScreenTransitionInDone then
 * either loads the screen prefab through Data.Load, if its scene is already active, or loads the
 * needed scene asynchronously. After a screen's scene loads, OnLevelWasLoaded calls that method
 * again. OnScreenLoaded swaps in the new screen object, updates the back-navigation path and
 * transitions out to UnlockScreen. Overlay static screens and light probes are reference-counted,
 * so repeated show and hide calls share one instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{   
    /// <summary>
    /// Maps a screen to the scene that hosts it. SetScreens fills it, and GetNeededScene uses
    /// m_DefaultSceneScreen for any screen not listed.
    /// </summary>
    private Dictionary<ApplicationConfig.SCREEN, ApplicationConfig.SCENE> m_ListScreens;
    public ApplicationConfig.SCENE m_DefaultSceneScreen = ApplicationConfig.SCENE.None;
    /// <summary>
    /// Static overlay screens keyed by screen id. Only the surviving singleton creates this
    /// dictionary in Awake, and OnLevelWasLoaded empties it on every scene load.
    /// </summary>
    private Dictionary<ApplicationConfig.SCREEN, StaticScreen> m_ListStaticScreens = null;

    public ApplicationConfig.SCREEN m_LoadingScreen = ApplicationConfig.SCREEN.None;
    public ApplicationConfig.SCREEN m_FirstScreen   = ApplicationConfig.SCREEN.None;

    /// <summary>
    /// Together with m_LevelToLoad this holds the pending request. A screen request sets this and
    /// empties the level name; a level request sets the name and resets this to None.
    /// </summary>
    private ApplicationConfig.SCREEN m_NextScreenToShow = ApplicationConfig.SCREEN.None;
    private String m_LevelToLoad = string.Empty;

    /// <summary>
    /// m_RequestQty counts outstanding LoadStaticScreen calls. m_Screen stays null until the
    /// asynchronous load finishes, and callbacks from requests made in the meantime are chained
    /// onto m_Callbackreturn.
    /// </summary>
    public class StaticScreen
    {
        public BaseScreen       m_Screen;
        public Callback<BaseScreen> m_Callbackreturn;
        public int              m_RequestQty;

        public StaticScreen(BaseScreen i_ScreenScript, Callback<BaseScreen> i_CallbackReturn)
        {
            m_Screen = i_ScreenScript;
            m_Callbackreturn = i_CallbackReturn;
            m_RequestQty = 1;
        }
    }

    /// <summary>
    /// When true, m_LoadingScreen is shown before the real target. OnLoadingScreenEnd clears it to
    /// continue to that target.
    /// </summary>
    private bool m_ShowLoading;
    [HideInInspector]
    public System.Collections.Generic.List<ApplicationConfig.SCREEN> m_ScreenPath = new System.Collections.Generic.List<ApplicationConfig.SCREEN>();
    private ApplicationConfig.SCREEN m_CurrentScreen;
    /// <summary>
    /// True while a transition is running. A static screen that finishes loading while this is
    /// false unlocks itself immediately.
    /// </summary>
    private bool m_IsLock = true;
    private GameObject m_CurrentScreenObject;
    private AsyncOperation m_Async;
    [HideInInspector]
    public float m_ScreenWidth;
    [HideInInspector]
    public float m_ScreenHeight;
    public TextAsset[] m_PreloadedFont;
    public UIManager m_LockUIManager;
    public bool IsLockScreen
    {        get { return m_IsLock; }    }

    private static ApplicationManager s_Instance = null;
    public static ApplicationManager Instance
    {
        get
        {
            return s_Instance;
        }
    }
    private static ApplicationConfig.ApplicationData m_ApplicationData;
    public static ApplicationConfig.ApplicationData ApplicationData
    {
        get
        {
            return m_ApplicationData;
        }
    }

    public bool GoingToLevel
    {
        get
        {
            // True only while a LoadLevel request is pending: a level name is set and no screen is
            // requested.
            return m_LevelToLoad != string.Empty && m_NextScreenToShow == ApplicationConfig.SCREEN.None;
        }
    }

    public AsyncOperation Async
    {
        get
        {
            return m_Async;
        }
    }

    #region Monobehaviour Management

    void Awake()
    {
        m_ScreenWidth = Screen.width;
        m_ScreenHeight = Screen.height;

        Application.targetFrameRate = 60;    

        // Make the Application Manager as persistent between Level Loads (One Instance of everything avoid perf lost)
        DontDestroyOnLoad(gameObject);

        // Keeps a single instance. A later copy destroys its own object and returns before any
        // initialisation.
        if (s_Instance == null)
            s_Instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }
        
        m_ApplicationData = ApplicationConfig.ApplicationData.LoadBuildbotConfig();

        m_ListStaticScreens = new Dictionary<ApplicationConfig.SCREEN, StaticScreen>();

        SetScreens();

        if (m_PreloadedFont != null)
        {
            foreach (TextAsset trueTypeFont in m_PreloadedFont)
            {
                FontStore.GetFont(trueTypeFont);
            }
        }

        // -1 is Unity's SleepTimeout.NeverSleep, which stops the device screen from dimming while
        // the app runs.
        Screen.sleepTimeout = -1;

        if (m_FirstScreen != ApplicationConfig.SCREEN.None)
            LoadScreen(m_FirstScreen);
    }
   
    void OnDestroy()
    {
       if (s_Instance == this)
           s_Instance = null;
    }

    void OnApplicationPause(bool ab_Paused)
    {
        Debug.Log("[ApplicationManager] OnApplicationPause(" + ab_Paused + ")");
        // On resume, each skinned mesh's vertices, colours and UVs are assigned back to the mesh,
        // so Unity submits the mesh data again. An interstitial is then shown on every resume.
        if (!ab_Paused)
        {
            UnityEngine.Object[] skinmeshRenderers = FindObjectsOfType(typeof (SkinnedMeshRenderer));
            foreach (SkinnedMeshRenderer skinnedMesh in skinmeshRenderers)
            {
                skinnedMesh.sharedMesh.vertices = skinnedMesh.sharedMesh.vertices;//recalculate bindpose
                skinnedMesh.sharedMesh.colors = skinnedMesh.sharedMesh.colors;
                skinnedMesh.sharedMesh.colors32 = skinnedMesh.sharedMesh.colors32;
                skinnedMesh.sharedMesh.uv = skinnedMesh.sharedMesh.uv;
            }	

	    }

        if (!ab_Paused)
        {
            InterstitialManager.ShowInterstitial();
        }


    }

    public void OnApplicationQuit()
    {


    }



    #endregion


   /// <summary>
   /// WorldMapScreen and AvatarSelectionScreen share the WorldMap scene. Every unlisted screen
   /// resolves to UIMainScreen.
   /// </summary>
   public void SetScreens()
   {
      m_ListScreens = new Dictionary<ApplicationConfig.SCREEN, ApplicationConfig.SCENE>();
      m_ListScreens.Add(ApplicationConfig.SCREEN.SplashScreenClient, ApplicationConfig.SCENE.ApplicationLauncher);
	  m_ListScreens.Add(ApplicationConfig.SCREEN.WorldMapScreen, ApplicationConfig.SCENE.WorldMap);
	  m_ListScreens.Add(ApplicationConfig.SCREEN.AvatarSelectionScreen, ApplicationConfig.SCENE.WorldMap);

      m_DefaultSceneScreen = ApplicationConfig.SCENE.UIMainScreen;
   }

   #region Screen Loading

    public void LoadScreen( ApplicationConfig.SCREEN i_Screen )
    {
        LoadScreen(i_Screen, false);
    }

    /// <summary>
    /// Clearing m_LevelToLoad here makes the request a screen request. The actual loading waits for
    /// the transition-in callback.
    /// </summary>
    public void LoadScreen(ApplicationConfig.SCREEN i_Screen, bool i_ShowLoading)
    {        
        m_ShowLoading = i_ShowLoading;

        m_NextScreenToShow = i_Screen;
        m_LevelToLoad = string.Empty;
        LockScreen();

        TransitionManager.Instance.StartTransitionIn(OnChangeScreenTransitionInDone);
    }

    public void LoadLevel(string i_Level)
    {
        LoadLevel(i_Level, false);
    }

    public void LoadLevel(string i_Level, bool i_ShowLoading)
    {
        m_ShowLoading = i_ShowLoading;

        m_NextScreenToShow = ApplicationConfig.SCREEN.None;
        m_LevelToLoad = i_Level;
        LockScreen();

        // With a loading screen requested, the flag is cleared before the transition, so only the
        // transition runs and the loading screen is not shown for levels. Without one, loading
        // starts at once with no transition.
        if (i_ShowLoading)
        {
            //Unity likes lose some assets if they are instantiated two frames before game start.
            m_ShowLoading = false;
            TransitionManager.Instance.StartTransitionIn(OnChangeScreenTransitionInDone);
        }
        else
        {
            OnChangeScreenTransitionInDone();

        }
    }

    /// <summary>
    /// After a plain level load, this only transitions out and unlocks. After a scene loaded for a
    /// screen, it calls OnChangeScreenTransitionInDone again; that call now finds the scene active
    /// and loads the prefab. Both paths then clear the pool, the static-screen entries and unused
    /// assets.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        m_CurrentScreenObject = null;
        if (m_NextScreenToShow == ApplicationConfig.SCREEN.None && m_LevelToLoad != string.Empty && !m_ShowLoading )
        {
            m_CurrentScreen = ApplicationConfig.SCREEN.None;
            m_IsLock = true;
            TransitionManager.Instance.StartTransitionOut(UnlockScreen);
        }
        else
        {
            OnChangeScreenTransitionInDone();
        }

        //Clear cache
        PoolManager.Instance.ClearPool();

		if (m_ListStaticScreens != null)
		{
			m_ListStaticScreens.Clear();
		}

        GC.Collect();
        Resources.UnloadUnusedAssets();



    }

    /// <summary>
    /// Picks what to load: the loading screen first if flagged, then the requested screen,
    /// otherwise the level. For example, requesting WorldMapScreen while the WorldMap scene is
    /// active goes straight to Data.Load. Otherwise WorldMap is loaded and this method runs again
    /// from OnLevelWasLoaded.
    /// </summary>
    void OnChangeScreenTransitionInDone()
    {
        if (m_ShowLoading)
        {
            ApplicationConfig.SCENE l_SceneToLoad = GetNeededScene(m_LoadingScreen);

            if (l_SceneToLoad.ToString() == Application.loadedLevelName)
            {
                Data.Load("Screens", m_LoadingScreen.ToString(), typeof(GameObject), OnScreenLoaded);
            }
            else
            {
                StartCoroutine(LoadSceneAsync(l_SceneToLoad.ToString()));
            }
        }
        else if (m_NextScreenToShow != ApplicationConfig.SCREEN.None)
        {
            ApplicationConfig.SCENE l_SceneToLoad = GetNeededScene(m_NextScreenToShow);

            if (l_SceneToLoad.ToString() == Application.loadedLevelName)
            {
                Data.Load("Screens", m_NextScreenToShow.ToString(), typeof(GameObject), OnScreenLoaded);
            }
            else
            {
                StartCoroutine(LoadSceneAsync(l_SceneToLoad.ToString()));
            }
        }
        else
        {
            StartCoroutine(LoadSceneAsync(m_LevelToLoad));
        }
    }

    void OnScreenLoaded(string i_Token, UnityEngine.Object i_Screen)
    {
        // Leaving None or the loading screen never pushes onto the back path, so neither can be
        // returned to.
        if (m_CurrentScreen != ApplicationConfig.SCREEN.None && m_CurrentScreen != ApplicationConfig.SCREEN.LoadingScreen)
        {
            UpdateScreenPath(m_CurrentScreen, m_NextScreenToShow);
        }

        if (m_CurrentScreenObject != null)
        {
            Destroy(m_CurrentScreenObject);
        }		
        m_CurrentScreenObject = Instantiate(i_Screen) as GameObject;

        m_IsLock = true;

        TransitionManager.Instance.StartTransitionOut(UnlockScreen);

        BaseScreen l_ScreenScript = m_CurrentScreenObject.GetComponent<BaseScreen>();
        if (l_ScreenScript != null)
        {
            l_ScreenScript.UnlockScreen();
        }

        // While the loading screen is shown, m_NextScreenToShow keeps the real target so
        // OnLoadingScreenEnd can continue to it. m_CurrentScreen is also left unchanged.
        if (m_ShowLoading)
        {
            // Init Loading Screen
            m_CurrentScreenObject.GetComponent<LoadingScreen>().SetEndindCallback(OnLoadingScreenEnd);
        }
        else
        {
            m_CurrentScreen = m_NextScreenToShow;
            m_NextScreenToShow = ApplicationConfig.SCREEN.None;
        }
    }

    /// <summary>
    /// Called by the loading screen when it finishes. It relocks input and reruns target selection,
    /// which now picks m_NextScreenToShow because the flag is cleared.
    /// </summary>
    void OnLoadingScreenEnd()
    {
        m_ShowLoading = false;
        LockScreen();
        OnChangeScreenTransitionInDone();
    }

   // Get the need scene for a screen ID
   private ApplicationConfig.SCENE GetNeededScene(ApplicationConfig.SCREEN i_ScreenID)
   {
      ApplicationConfig.SCENE l_SceneToLoad;
      // A missing key falls back to the default. For example, SplashScreenClient gives
      // ApplicationLauncher, and any other unmapped screen gives UIMainScreen.
      if (!m_ListScreens.TryGetValue(i_ScreenID, out l_SceneToLoad))
      {
         l_SceneToLoad = m_DefaultSceneScreen;
      }
      return l_SceneToLoad;
   }

    /// <summary>
    /// Destroys the current screen object before the scene changes. The operation is kept in
    /// m_Async so callers can read its progress through Async.
    /// </summary>
    IEnumerator LoadSceneAsync(string i_SceneToLoad)
    {
        if (m_CurrentScreenObject != null)
        {
            Destroy(m_CurrentScreenObject);
            m_CurrentScreenObject = null;
        }

        m_Async = Application.LoadLevelAsync(i_SceneToLoad);

        yield return m_Async;
    }

    /// <summary>
    /// Entering a screen already in the path trims the path from that screen to the end. For
    /// example, [A,B,C] entering B removes C and then B, leaving [A]. Otherwise the leaving screen
    /// is pushed, unless it equals the entering one.
    /// </summary>
    public void UpdateScreenPath(ApplicationConfig.SCREEN i_LeavingScreen, ApplicationConfig.SCREEN i_EnteringScreen)
    {
        if (m_ScreenPath.Contains(i_EnteringScreen))
        {
            int index = m_ScreenPath.IndexOf(i_EnteringScreen);
            for (int i = m_ScreenPath.Count - 1; i >= index; i--)
            {
                m_ScreenPath.RemoveAt(i);
            }
        }
        else if (i_LeavingScreen != i_EnteringScreen)
        {
            m_ScreenPath.Add(i_LeavingScreen);
        }
    }

    public ApplicationConfig.SCREEN CurrentScreen
    {
        get
        {
            return m_CurrentScreen;
        }
    }

    public GameObject CurrentScreenObject
    {
        get
        {
            return m_CurrentScreenObject;
        }
    }


    public void LoadPreviousScreen()
    {
        LoadPreviousScreen(false);
    }

    /// <summary>
    /// Logs an error and does nothing on an empty path. The entry is not removed here;
    /// OnScreenLoaded trims it because the target is then found in the path.
    /// </summary>
    public void LoadPreviousScreen(bool i_LoadingScreen)
    {
        if (m_ScreenPath.Count == 0)
        {
            Debug.LogError("Trying to load Previous screen with a Screen Path count == 0");
            return;
        }
        LoadScreen(m_ScreenPath[m_ScreenPath.Count - 1], i_LoadingScreen);
    }
    #endregion

    #region Lock/Unlock

    /// <summary>
    /// Locks only when input is not already locked.
    /// </summary>
    public void LockScreen()
    {
        if (m_LockUIManager && !m_LockUIManager.IsInputLocked())
        {
            m_LockUIManager.LockInput();
        }
    }

    /// <summary>
    /// Also unlocks every loaded static screen and clears m_IsLock, which is what transitions out
    /// call back into.
    /// </summary>
    public void UnlockScreen()
    {
        if (m_LockUIManager && m_LockUIManager.IsInputLocked())
        {
            m_LockUIManager.UnlockInput();
        }

        foreach (StaticScreen l_ScreenDatas in m_ListStaticScreens.Values)
        {
            if (l_ScreenDatas.m_Screen != null)
            {
                l_ScreenDatas.m_Screen.UnlockScreen();
            }
        }

        m_IsLock = false;

    }
    /// <summary>
    /// Calls UnlockInput until input reports unlocked. Static screens and m_IsLock are left
    /// unchanged.
    /// </summary>
    public void ForceUnlockScreen()
    {
        if (m_LockUIManager)
        {
            while (m_LockUIManager.IsInputLocked())
            {
                m_LockUIManager.UnlockInput();
            }
        }
    }
    #endregion


    #region Static Screen
    /// <summary>
    /// The first request creates an entry with no screen and starts the load, passing the numeric
    /// screen id as the token. Later requests raise the count and either chain the callback or call
    /// it at once if the screen already exists.
    /// </summary>
    public void LoadStaticScreen(ApplicationConfig.SCREEN i_Screen, Callback<BaseScreen> i_Callback)
    {
        if (!m_ListStaticScreens.ContainsKey(i_Screen))
        {
            StaticScreen l_ScreenDatas = new StaticScreen(null, i_Callback);
            m_ListStaticScreens.Add(i_Screen, l_ScreenDatas);
            Data.Load("Screens", i_Screen.ToString(), typeof(GameObject), InstantiateStaticScreen, ((int)i_Screen).ToString());
        }
        else
        {
            m_ListStaticScreens[i_Screen].m_RequestQty++;
            if (m_ListStaticScreens[i_Screen].m_Screen == null)
                m_ListStaticScreens[i_Screen].m_Callbackreturn += i_Callback;
            else if (i_Callback != null)
            {
                i_Callback(m_ListStaticScreens[i_Screen].m_Screen);
            }
        }
    }

    /// <summary>
    /// Destroys the screen only when the count reaches zero. For example, two LoadStaticScreen
    /// calls followed by one hide keep it alive.
    /// </summary>
    public void HideStaticScreen(ApplicationConfig.SCREEN i_Screen)
    {
        if (m_ListStaticScreens.ContainsKey(i_Screen))
        {
            StaticScreen l_ScreenDatas = m_ListStaticScreens[i_Screen];
            l_ScreenDatas.m_RequestQty--;
            if (l_ScreenDatas.m_RequestQty <= 0)
            {
                if (l_ScreenDatas.m_Screen != null)
                    Destroy(l_ScreenDatas.m_Screen.gameObject);
                m_ListStaticScreens.Remove(i_Screen);
            }
        }
    }

    public BaseScreen GetStaticScreen(ApplicationConfig.SCREEN i_Screen)
    {
        if (m_ListStaticScreens.ContainsKey(i_Screen))
        {
            return m_ListStaticScreens[i_Screen].m_Screen;
        }
        return null;
    }


    /// <summary>
    /// Turns the token back into the screen id. If the entry was removed meanwhile, by hiding or by
    /// a level load, the loaded object is discarded.
    /// </summary>
    void InstantiateStaticScreen(string i_Id, UnityEngine.Object i_Object)
    {
        ApplicationConfig.SCREEN l_ScreenId = (ApplicationConfig.SCREEN)(int.Parse(i_Id));
        if (!m_ListStaticScreens.ContainsKey(l_ScreenId))
            return;
        BaseScreen l_NewScreenScript = (Instantiate(i_Object) as GameObject).GetComponent<BaseScreen>();

        m_ListStaticScreens[l_ScreenId].m_Screen = l_NewScreenScript;
        if (m_ListStaticScreens[l_ScreenId].m_Callbackreturn != null)
        {
            m_ListStaticScreens[l_ScreenId].m_Callbackreturn(l_NewScreenScript);
        }

        if (!m_IsLock)
        {
            l_NewScreenScript.UnlockScreen();
        }



    }
    #endregion

    /// <summary>
    /// Count of light-probe users. Only the first request loads the probes, and the probes are
    /// cleared when the count returns to zero.
    /// </summary>
    int LightProbesNeeded = 0;
    public void LightProbesShow()
    {
        if (LightProbesNeeded == 0)
        {
            Data.Load("LightProbes", "LightProbe", typeof(LightProbes), LightProbesLoaded);
        }

        LightProbesNeeded++;
    }

    public void LightProbesHide()
    {
        LightProbesNeeded--;

        if (LightProbesNeeded == 0)
        {
            LightmapSettings.lightProbes = null;
        }



    }


    void LightProbesLoaded(string i_ID, UnityEngine.Object i_Light)
    {
        LightmapSettings.lightProbes = Instantiate(i_Light) as LightProbes;
    }


    /// <summary>
    /// Frees managed memory and unloads assets that nothing references anymore.
    /// </summary>
    public void ApplicationDidReceiveMemoryWarning()
    {
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public void RateThisApp()
    {
        bool disableAppRateClient = false;
        EtceteraAndroid.askForReviewSetButtonTitles("Remind Me Later", "Don't Ask Again", "Rate it");
        EtceteraAndroid.askForReview(2, 0, 1, "Rate this App", "Enjoying the game? Please rate it!", disableAppRateClient);
    }
}
