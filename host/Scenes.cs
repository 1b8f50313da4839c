using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The scenes Unity would load, built by name. Each root is built inactive and activated at the end, as a loaded scene
// whose serialized fields are all set before Awake.
public static class Scenes
{
	public static ApplicationConfig.SCREEN s_FirstScreen = ApplicationConfig.SCREEN.SplashScreenClient;
	public const string c_LevelTemplate = "Level";

	// The managers that live on the persistent launcher object, in the order they wake up (ApplicationManager last).
	private static readonly string[] s_Managers =
	{
		"ProfileManager", "LocalizationManager", "FabricManagerExt", "OptionsManager", "ProgressionManager", "AchievementManager",
		"TutorialManager", "HelpManager", "StoryManager", "CurrentUserManager", "LivesManager", "CardManager", "PoolManager",
		"TransitionManager", "InterstitialManager",
	};

	public static void Register()
	{
		Player.RegisterScene("ApplicationLauncher", Launcher);
		Player.RegisterScene("WorldMap", WorldMap);
		Player.RegisterScene("GameBoard", GameBoard);
		Player.RegisterScene("UIMainScreen", () => Activate(CameraRoot("UIMainScreen", "UI")));
		Player.RegisterScene(c_LevelTemplate, Level);
	}

	#region Helpers
	private static GameObject Root(string i_Name)
	{
		GameObject l_Go = new GameObject(i_Name);
		l_Go.SetActive(false);
		return l_Go;
	}

	private static GameObject Child(GameObject i_Parent, string i_Name, Vector3 i_LocalPosition)
	{
		GameObject l_Go = new GameObject(i_Name);
		l_Go.transform.parent = i_Parent.transform;
		l_Go.transform.localPosition = i_LocalPosition;
		return l_Go;
	}

	private static Camera AddCamera(GameObject i_Go, string i_Layer, float i_Size = 5f)
	{
		Camera l_Camera = i_Go.AddComponent<Camera>();
		l_Camera.orthographic = true;
		l_Camera.orthographicSize = i_Size;
		l_Camera.cullingMask = i_Layer != null ? 1 << LayerMask.NameToLayer(i_Layer) : 0;
		return l_Camera;
	}

	private static GameObject CameraRoot(string i_Name, string i_Layer)
	{
		GameObject l_Root = Root(i_Name);
		AddCamera(Child(l_Root, i_Name + "Camera", new Vector3(0f, 0f, -10f)), i_Layer);
		return l_Root;
	}

	private static void Activate(params GameObject[] i_Roots)
	{
		foreach (GameObject l_Root in i_Roots)
		{
			l_Root.SetActive(true);
		}
	}

	private static void SetPrivate(object i_Target, string i_Field, object i_Value)
	{
		i_Target.GetType().GetField(i_Field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(i_Target, i_Value);
	}
	#endregion

	#region ApplicationLauncher
	private static void Launcher()
	{
		GameObject l_Root = Root("ApplicationLauncher");
		foreach (string l_Name in s_Managers)
		{
			Type l_Type = Prefabs.GameType(l_Name);
			if (l_Type != null && typeof(MonoBehaviour).IsAssignableFrom(l_Type))
			{
				l_Root.AddComponent(l_Type);
			}
		}
		List<CardManager.CardEnergyCost> l_Costs = new List<CardManager.CardEnergyCost>();
		foreach (KeyValuePair<CardManager.Card, int> l_Cost in Prefabs.s_EnergyCosts)
		{
			CardManager.CardEnergyCost l_Entry = new CardManager.CardEnergyCost();
			l_Entry.m_CardID = l_Cost.Key;
			l_Entry.m_EnergyCost = l_Cost.Value;
			l_Costs.Add(l_Entry);
		}
		SetPrivate(l_Root.GetComponent<CardManager>(), "m_EnergyCost", l_Costs);

		// EZGUI's manager and its camera for the screens
		Camera l_UICamera = AddCamera(Child(l_Root, "UICamera", new Vector3(0f, 0f, -10f)), "UI");
		l_UICamera.tag = "MainCamera";
		UIManager l_UI = l_Root.AddComponent<UIManager>();
		l_UI.AddCamera(l_UICamera, l_UICamera.cullingMask, Mathf.Infinity);

		// Popups: their manager (it moves itself aside) with its camera rig and the list the popups hang under
		GameObject l_PopupGo = Child(l_Root, "PopupManager", Vector3.zero);
		GameObject l_Rig = Child(l_PopupGo, "PopupCameraRig", new Vector3(0f, 0f, -10f));
		PopupManager l_Popups = l_PopupGo.AddComponent<PopupManager>();
		l_Popups.m_CameraPopup = AddCamera(Child(l_Rig, "PopupCamera", Vector3.zero), "Popup");
		l_Popups.m_CameraPopupCollision = AddCamera(Child(l_Rig, "PopupCollisionCamera", Vector3.zero), "PopupCollision");
		l_Popups.m_PopupLayerList = Child(l_PopupGo, "PopupLayerList", Vector3.zero);

		ApplicationManager l_App = l_Root.AddComponent<ApplicationManager>();
		l_App.m_FirstScreen = s_FirstScreen;
		l_App.m_LoadingScreen = ApplicationConfig.SCREEN.LoadingScreen;
		l_App.m_LockUIManager = l_UI;
		Activate(l_Root);
	}
	#endregion

	#region WorldMap
	private static void WorldMap()
	{
		GameObject l_Root = Root("WorldMap");
		MapManager l_Map = l_Root.AddComponent<MapManager>();
		l_Root.AddComponent<MapNavigator>();

		// The map mesh (40 x 60 units) with the level places Level01..Level65 on a winding path
		GameObject l_World = Child(l_Root, "Map", Vector3.zero);
		GameObject l_Mesh = Child(l_World, "MapMesh", new Vector3(0f, 0f, 1f));
		Mesh l_Quad = new Mesh();
		l_Quad.vertices = new Vector3[] { new Vector3(-20f, -30f, 0f), new Vector3(20f, -30f, 0f), new Vector3(20f, 30f, 0f), new Vector3(-20f, 30f, 0f) };
		l_Mesh.AddComponent<MeshFilter>().mesh = l_Quad;
		l_Mesh.AddComponent<MeshRenderer>();
		int l_Hud = LayerMask.NameToLayer("Hud");
		for (int i = 0; i < 65; i++)
		{
			int l_Row = i / 5;
			int l_Col = l_Row % 2 == 0 ? i % 5 : 4 - i % 5;
			GameObject l_Level = Child(l_World, "Level" + (i + 1).ToString("00"), new Vector3(-14f + 7f * l_Col, -28f + 4.5f * l_Row, 0f));
			l_Level.AddComponent<MeshRenderer>();
			GameObject l_Node = Child(l_Level, "NodeCollider", new Vector3(0f, 0f, 0.5f));
			l_Node.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 1f);
			l_Node.AddComponent<NodeCollider>();
			l_Node.tag = "WorldNodes";
			l_Node.layer = l_Hud;
		}
		l_Map.m_WorldMap = l_World.transform;
		l_Map.m_Level0 = l_World.transform.FindChild("Level01").gameObject;

		GameObject l_CameraGo = Child(l_Root, "WorldCamera", new Vector3(0f, 0f, -10f));
		l_Map.m_WorldCamera = AddCamera(l_CameraGo, "Hud");
		GameObject l_MaxGo = Child(l_Root, "WorldCameraMax", new Vector3(0f, 0f, -10f));
		CameraWorldMap l_CameraMap = l_CameraGo.AddComponent<CameraWorldMap>();
		l_CameraMap.m_CameraZoom = l_Map.m_WorldCamera;
		l_CameraMap.m_CameraMax = AddCamera(l_MaxGo, null);
		l_CameraMap.m_StyleSheets = new StyleSheet[0];
		l_CameraMap.m_InterfaceMap = l_Mesh;
		l_Map.m_CameraWorldMap = l_CameraMap;
		Activate(l_Root);
	}
	#endregion

	#region GameBoard
	private static void GameBoard()
	{
		GameObject l_Root = Root("GameBoard");
		foreach (string l_State in Enum.GetNames(typeof(GameBoardManager.States)))
		{
			l_Root.AddComponent(Prefabs.GameType(l_State));
		}
		l_Root.AddComponent<ComboManager>();
		FXManager l_FX = l_Root.AddComponent<FXManager>();
		l_FX.m_FXFolder = Prefabs.c_FXFolder;
		l_FX.m_FXMatchCompletedScore = "FXMatchScore";
		l_FX.m_FXTileDestroyedScore = "FXTileScore";
		l_FX.m_FXTileDestroyed = "FXTileDestroyed";
		l_FX.m_FXStallGem = "FXStallGem";
		l_FX.m_FXFireFlyEvolve = "FXFireFlyEvolve";
		l_FX.m_FXActivatePower = "FXActivatePower";
		l_FX.m_FXFireflyAppear = "FXFireflyAppear";
		l_FX.m_FXDeletionTile = "FXDeletionTile";
		l_FX.m_FXHackBreak = "FXHackBreak";
		l_FX.m_FXBomb = "FXBomb";
		l_FX.m_FXMagnet = "FXMagnet";
		l_FX.m_FXDeletionChip = "FXDeletionChip";
		l_FX.m_FXStarFound = "FXStarFound";
		l_FX.m_FXBombTile = "FXBombTile";
		l_FX.m_FXSenseiPunch = "FXSenseiPunch";
		l_FX.m_FXCombo = "FXCombo";
		l_FX.m_FXHackTileCleared = "FXHackTileCleared";
		l_FX.m_FXAvailableAbilities = "FXAvailableAbilities";

		// Cameras: the grid (tiles on layer Tile) and the HUD aside at x = 100 (cards and buttons on layer Hud)
		GameObject l_GameplayGo = Child(l_Root, "GameplayCamera", new Vector3(0f, 0f, -10f));
		Camera l_Gameplay = AddCamera(l_GameplayGo, "Tile");
		l_GameplayGo.AddComponent<CameraShake>();
		GameObject l_HudGo = Child(l_Root, "HUD", new Vector3(100f, 0f, 0f));
		Camera l_Hud = AddCamera(Child(l_HudGo, "HudCamera", new Vector3(0f, 0f, -10f)), "Hud");

		HUDManager l_HUDManager = l_Root.AddComponent<HUDManager>();
		GameBoardManager l_Board = l_Root.AddComponent<GameBoardManager>();
		l_Board.m_GameplayCamera = l_Gameplay;
		l_Board.m_HudCamera = l_Hud;
		l_Board.m_CardPosition1 = Child(l_HudGo, "CardPosition1", new Vector3(-5.5f, -4f, 0f));
		l_Board.m_CardPosition2 = Child(l_HudGo, "CardPosition2", new Vector3(-3.5f, -4f, 0f));
		l_Board.m_CardPosition3 = Child(l_HudGo, "CardPosition3", new Vector3(-1.5f, -4f, 0f));

		// HUD widgets
		GameObject l_Widgets = Child(l_HudGo, "Widgets", new Vector3(0f, 4f, 0f));
		Prefabs.Fill(l_HUDManager);
		ScoreTextField l_Score = Widget<ScoreTextField>(l_Widgets, "Score");
		l_Score.m_Text.Text = "0";
		Widget<PowerMeter>(l_Widgets, "PowerMeter", typeof(SpriteText));
		MovesLimit l_Moves = Widget<MovesLimit>(l_Widgets, "MovesLimit", typeof(SpriteText));
		l_Moves.m_MoveText.Text = "0";
		Widget<StarsTextField>(l_Widgets, "Stars");
		CardTextField l_CardText = Widget<CardTextField>(l_Widgets, "CardText", typeof(MeshRenderer));
		Child(l_CardText.gameObject, "Text", Vector3.zero).AddComponent<SpriteText>().Text = string.Empty;
		l_Root.SetLayerRecursively(LayerMask.NameToLayer("Hud"));
		UIManager.instance.AddCamera(l_Hud, l_Hud.cullingMask, Mathf.Infinity);
		Activate(l_Root);
	}

	private static T Widget<T>(GameObject i_Parent, string i_Name, params Type[] i_With) where T : Component
	{
		GameObject l_Go = Child(i_Parent, i_Name, Vector3.zero);
		foreach (Type l_Type in i_With)
		{
			l_Go.AddComponent(l_Type);
		}
		T l_Widget = l_Go.AddComponent<T>();
		Prefabs.Fill(l_Widget);
		return l_Widget;
	}
	#endregion

	#region LevelManager template
	private static void Level()
	{
		GameObject l_Root = CameraRoot(c_LevelTemplate, "UI");
		l_Root.AddComponent<LevelManager>();
		Activate(l_Root);
	}
	#endregion
}
