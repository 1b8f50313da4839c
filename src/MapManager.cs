using UnityEngine;
using System;
using System.Collections.Generic;
#if UNITY_EDITOR
using System.Linq;
#endif

public class MapManager: MonoBehaviourDravatro 
{
	static private MapManager m_Instance = null;
	static public MapManager Instance
	{	get { return(m_Instance); }	}

	public Transform 		   m_WorldMap = null;
	public Camera   		   m_WorldCamera = null;	
	public CameraWorldMap 	   m_CameraWorldMap = null;
	public GameObject          m_Level0 = null;
	WorldMapScreen screen = null;
    public GameObject oPath = null;

	private MapNavigator 	   m_MapNavigator = null;

	private List<Transform>	   m_RefLevelBtns = new List<Transform>();

	private NodeCollider 	   m_CurrentNode = null;	// To track when player clicked on the same node
	
	void Awake()
	{
		m_Instance = this;
		m_MapNavigator = GetComponent<MapNavigator>();
	}

	private void Start()
	{
		StoryManager.Instance.ShowStory(UpdateWorldMap);
	}

	void OnDestroy()
	{
		if (UIManager.instance != null)
		{
			UIManager.instance.RemoveCamera(ref m_WorldCamera);
			UIManager.instance.RemoveNonUIHitDelegate(OnUserClickNode);
		}
		m_Level0 = null;
	}

    public WorldMapScreen m_CurrentScreen
    {
        get
        {
            if (screen == null)
            {
                screen = ApplicationManager.Instance.CurrentScreenObject.GetComponent<WorldMapScreen>();
            }
            return screen;
        }
    }

    public void UpdateWorldMap()
    {
        int levelFocus = 0;
        Transform curentLevel = null;
        Transform prevLevel = null;
        Transform theLevel = null;
        string file = string.Empty;
        for (int i = 1; i <= 65; i++)
        {
            if (i < 10)
                file = "Level0" + i;
            else
                file = "Level" + i;
            theLevel = m_WorldMap.FindChild(file);
            if (theLevel != null)
            {				
                if(curentLevel != null)
                    prevLevel = curentLevel;
                Transform levelBtn = ((GameObject)Instantiate(Resources.Load("WorldMap/LevelButton"))).transform;
                curentLevel = levelBtn;
				
                levelBtn.parent = theLevel;
                levelBtn.localPosition = Vector3.zero;			
				
                int levelIndex = int.Parse(theLevel.name.Replace("Level", string.Empty));

				levelBtn.GetComponent<LevelButton>().Init(levelIndex, m_WorldCamera);
                m_RefLevelBtns.Add(theLevel);

                if (levelIndex == (CurrentUserManager.Instance.HighestSuccessedLevel + 2))
                {
                    levelFocus = m_RefLevelBtns.Count;
                }			
            }
        }

        UIManager.instance.AddCamera(m_WorldCamera, (1 << LayerMask.NameToLayer("Hud")), float.PositiveInfinity);
        UIManager.instance.SetNonUIHitDelegate(OnUserClickNode);

        if (levelFocus == 1)
        {
            m_CameraWorldMap.InitShowWorldMap(m_RefLevelBtns[0].position);
        }
        else if (CurrentUserManager.Instance.HighestSuccessedLevel == 64)
        {
            PopupManager.Instance.ShowGenericPopup(ApplicationConfig.POPUP.OneButtonPopup, new PopupManager.SetInfoOneButton(
                                                                                                                          LocalizationManager.Instance.GetString("id_EndGame_Title"),
                                                                                                                          LocalizationManager.Instance.GetString("id_EndGame_Desc"),
                                                                                                                          EndOfGame,
                                                                                                                          string.Empty));
            CurrentUserManager.Instance.HighestSuccessedLevel = 65;
            ProfileManager.Instance.SavePartialFile(ProfileManager.UserFiles.UserFile, ProfileManager.ManagerId.CurrentUser);
        }
        else if (CurrentUserManager.Instance.HighestSuccessedLevel == 65 && CurrentUserManager.Instance.GetAllStars() >= 195)
        {
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.AllStarsPopup);
            CurrentUserManager.Instance.HighestSuccessedLevel = 66;
            ProfileManager.Instance.SavePartialFile(ProfileManager.UserFiles.UserFile, ProfileManager.ManagerId.CurrentUser);
        }
        else
        {
            FocusOnPlayer(levelFocus);
        }

    }

    public void EndOfGame()
    {
    }

    void AddPath(Transform _Currentlevel, Transform _Prevlevel)
    {
        GameObject gObject = (GameObject)Instantiate(oPath);
        Transform path = gObject.transform;
        path.parent = _Currentlevel;
        Vector3 tempPos = Vector3.zero;
        tempPos.z = 0.75f;
        path.localPosition = tempPos;
        path.localRotation = Quaternion.identity;
        path.localScale = Vector3.one;
        float dist = Vector3.Distance(_Currentlevel.position, _Prevlevel.position);
        Vector2 tempScale = Vector2.one;
        tempScale.x = dist;
        gObject.GetComponentInChildren<Renderer>().material.mainTextureScale = tempScale;

        Vector3 tempPath = Vector3.one;
        tempPath.x = dist;
        path.localScale = tempPath;

        Vector3 from = _Prevlevel.position - _Currentlevel.position;
        float angle = Vector3.Angle(from, Vector3.right);

        if (_Prevlevel.position.y >= _Currentlevel.position.y)
        {
            path.Rotate(0, 0,  angle);
        }
        else
        {
            path.Rotate(0, 0, -angle);
        }
    }

    void FocusOnPlayer(int index)
    {
        if (index > 0 && index <= 65)
        {
            m_CameraWorldMap.ZoomOnPos(false, m_RefLevelBtns[(index - 1)].position);
        }
    }
    
    void OnUserClickNode( POINTER_INFO ptr)
    {       
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:	// Gestion du clic sur un node
                if (ptr.hitInfo.collider != null)
                {
                    if (ptr.hitInfo.collider.tag == "WorldNodes")
                    {
                        m_CurrentNode = ptr.hitInfo.collider.GetComponent<NodeCollider>();
                    }
                    else
                    {
                        m_CurrentNode = null;
                    }
                }

                break;
            case POINTER_INFO.INPUT_EVENT.DRAG:		// Move the camera
                Vector3 delta = ptr.inputDelta;
                delta.x /= -100.0f;
                delta.z = -delta.y / 100.0f;
                delta.y = 0.0f;

                m_MapNavigator.FreeMove(delta);
                break;
            case POINTER_INFO.INPUT_EVENT.TAP:		// Gestion du clic sur un node
                // Launch specificied level file        
                if (ptr.hitInfo.collider != null && ptr.hitInfo.collider.tag == "WorldNodes")
                {
                    NodeCollider l_ClickedNode = ptr.hitInfo.collider.GetComponent<NodeCollider>();
                    if (m_CurrentNode == l_ClickedNode)
                    {
                        FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.ui_tz_clic);
                        string levelToLaunch = l_ClickedNode.transform.parent.name;
                        int index = int.Parse(levelToLaunch.Replace("Level", string.Empty));
                        if (index <= (CurrentUserManager.Instance.HighestSuccessedLevel + 2))
                        {
                            l_ClickedNode.OnPlayerClick();
                            m_MapNavigator.FocusOnLevel(index);
                            
                            if (LivesManager.Instance.CheckIfLivesRemaining())
							{
								PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.LevelInfoPopup);

								LevelInfoPopup l_PopupLevel = PopupManager.Instance.m_CurrentPopup as LevelInfoPopup;
								l_PopupLevel.Init( index );
							}
							else
							{
								PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.NoMoreLivesPopup);
							}
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
}
