using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The prefabs Unity would load from Resources/, built by Resources path.
public static class Prefabs
{
	#region Values the prefabs carry
	public static readonly Dictionary<CardManager.Card, int> s_EnergyCosts = new Dictionary<CardManager.Card, int>
	{
		{ CardManager.Card.LevelUp, 12 }, { CardManager.Card.QuakeStomp, 15 }, { CardManager.Card.Teleport, 10 },
		{ CardManager.Card.Meditate, 12 }, { CardManager.Card.FirePunch, 10 }, { CardManager.Card.MonkeyStrike, 15 },
		{ CardManager.Card.Growth, 12 }, { CardManager.Card.Crush, 10 }, { CardManager.Card.Debugg, 12 },
		{ CardManager.Card.BatchDelete, 15 }, { CardManager.Card.SenseiPunch, 0 },
	};
	public const string c_FXFolder = "FX";
	#endregion

	public static void Register()
	{
		foreach (ApplicationConfig.SCREEN l_Screen in Enum.GetValues(typeof(ApplicationConfig.SCREEN)))
		{
			if (l_Screen != ApplicationConfig.SCREEN.None)
			{
				string l_Name = l_Screen.ToString();
				Player.RegisterPrefab("Screens/" + l_Name, () => Screen(l_Name));
			}
		}
		foreach (ApplicationConfig.POPUP l_Popup in Enum.GetValues(typeof(ApplicationConfig.POPUP)))
		{
			if (l_Popup != ApplicationConfig.POPUP.None)
			{
				string l_Name = l_Popup.ToString();
				Player.RegisterPrefab("Popups/" + l_Name, () => Popup(l_Name));
			}
		}
		foreach (CardManager.Card l_Card in s_EnergyCosts.Keys)
		{
			CardManager.Card l_Id = l_Card;
			Player.RegisterPrefab("Cards/" + l_Id, () => Card(l_Id));
		}
		foreach (CardManager.Avatar l_Avatar in Enum.GetValues(typeof(CardManager.Avatar)))
		{
			string l_Name = "Avatar_" + l_Avatar;
			Player.RegisterPrefab("Gameboard/" + l_Name, () => Filled(l_Name, typeof(Avatar)));
		}
		Player.RegisterPrefab("Gameboard/Grid", () => Grid("Grid"));
		Player.RegisterPrefab("Gameboard/Hider", () => Grid("Hider"));
		Player.RegisterPrefab("Gameboard/TopHider", () => Filled("TopHider", typeof(StyleSheet)));
		Player.RegisterPrefab("Gameboard/Tile", Tile);
		Player.RegisterPrefab("Gameboard/Firefly", Firefly);
		Player.RegisterPrefab("WorldMap/LevelButton", LevelButton);
		Player.RegisterPrefab("Panels/Demo_Panel_Simple", () => Filled("Demo_Panel_Simple", typeof(Demo_Panel_Simple)));
		foreach (string l_Name in FXNames())
		{
			string l_Fx = l_Name;
			Player.RegisterPrefab(c_FXFolder + "/" + l_Fx, () => FX(l_Fx));
		}
	}

	#region Builders
	private static GameObject Screen(string i_Name)
	{
		Type l_Type = GameType(i_Name) ?? typeof(UIScreen);
		GameObject l_Go = Filled(i_Name, l_Type);
		UIScreen l_Screen = l_Go.GetComponent<UIScreen>();
		if (l_Screen != null && l_Screen.mCamera != null)
		{
			l_Screen.mCamera.orthographicSize = 5f;
			l_Screen.mCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
			l_Screen.mCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
		}
		foreach (MonoBehaviour l_Script in l_Go.GetComponents<MonoBehaviour>())
		{
			FieldInfo l_Panel = l_Script.GetType().GetField("m_Panel");
			if (l_Panel != null && l_Panel.FieldType == typeof(GameObject))
			{
				l_Panel.SetValue(l_Script, Resources.Load("Panels/Demo_Panel_Simple") as GameObject);
			}
		}
		l_Go.SetLayerRecursively(LayerMask.NameToLayer("UI"));
		return l_Go;
	}

	private static GameObject Popup(string i_Name)
	{
		Type l_Type = GameType(i_Name);
		if (l_Type == null || !typeof(BasePopup).IsAssignableFrom(l_Type))
		{
			l_Type = i_Name.StartsWith("StoryPopup") ? typeof(StoryPopup) : i_Name.StartsWith("Tuto") || i_Name.Contains("Help") ? typeof(HelpPopup) : typeof(OneButtonPopup);
		}
		GameObject l_Go = new GameObject(i_Name);
		BasePopup l_Popup = (BasePopup)l_Go.AddComponent(l_Type);
		l_Popup.m_RefGameObject = l_Go;
		l_Popup.m_Transform = l_Go.transform;
		Fill(l_Popup);
		return l_Go;
	}

	private static GameObject Card(CardManager.Card i_Card)
	{
		GameObject l_Go = Filled(i_Card.ToString(), GameType(i_Card.ToString()), typeof(StyleSheet), typeof(BoxCollider), typeof(UIButton));
		BaseCard l_Card = l_Go.GetComponent<BaseCard>();
		l_Card.m_EnergyCost = s_EnergyCosts[i_Card];
		l_Card.m_Description = i_Card.ToString();
		UIButton l_Button = l_Go.GetComponent<UIButton>();
		l_Button.scriptWithMethodToInvoke = l_Card;
		l_Button.methodToInvoke = "OnClick";
		l_Go.GetComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 1f);
		l_Go.SetLayerRecursively(LayerMask.NameToLayer("Hud"));
		return l_Go;
	}

	private static GameObject Grid(string i_Name)
	{
		GameObject l_Go = Filled(i_Name, typeof(PackedSprite), typeof(StyleSheet), typeof(GridInfo));
		l_Go.GetComponent<GridInfo>().m_HackRouteStroke.SetActive(false);
		return l_Go;
	}

	private static GameObject Tile()
	{
		GameObject l_Go = Filled("Tile", typeof(StyleSheet), typeof(ControlTween), typeof(BoxCollider), typeof(TileInfo));
		TileInfo l_Tile = l_Go.GetComponent<TileInfo>();
		UnityEngine.Object.DestroyImmediate(l_Tile.m_FireflyTransform.gameObject);
		l_Tile.m_FireflyTransform = null;
		l_Tile.m_FallValue = 8f;
		l_Tile.m_SwipeValue = 4f;
		l_Tile.m_SelectedValue = 0.3f;
		l_Tile.m_DestroyedValue = 0.25f;
		l_Go.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1f);
		l_Go.SetLayerRecursively(LayerMask.NameToLayer("Tile"));
		return l_Go;
	}

	private static GameObject Firefly()
	{
		GameObject l_Go = Filled("Firefly", typeof(PackedSprite), typeof(StyleSheet), typeof(FireFly));
		l_Go.GetComponent<FireFly>().m_FXFirefly_Legs.AddComponent<PackedSprite>();
		return l_Go;
	}

	private static GameObject LevelButton()
	{
		GameObject l_Go = Filled("LevelButton", typeof(StyleSheet), typeof(LevelButton));
		LevelButton l_Level = l_Go.GetComponent<LevelButton>();
		l_Level.m_LevelBtn.scriptWithMethodToInvoke = l_Level;
		l_Level.m_LevelBtn.methodToInvoke = "BtnLevel_OnClick";
		l_Level.m_LevelBtn.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
		l_Level.m_AnimLevelUnlock.SetActive(false);
		l_Go.SetLayerRecursively(LayerMask.NameToLayer("Hud"));
		return l_Go;
	}

	private static GameObject FX(string i_Name)
	{
		Type l_Type = i_Name.StartsWith("FXMatchScore") || i_Name.StartsWith("FXTileScore") ? typeof(FXScore) : i_Name.StartsWith("FXTileDestroyed") ? typeof(FXMatch) : null;
		GameObject l_Go = l_Type != null ? Filled(i_Name, typeof(StyleSheet), typeof(Animation), l_Type) : Filled(i_Name, typeof(StyleSheet), typeof(Animation));
		return l_Go;
	}

	// FX names as the FXManager of the GameBoard scene carries them, with the colour extensions.
	public static IEnumerable<string> FXNames()
	{
		string[] l_Plain = { "FXFireflyAppear", "FXDeletionTile", "FXHackBreak", "FXBomb", "FXMagnet", "FXDeletionChip", "FXStarFound", "FXBombTile", "FXSenseiPunch" };
		string[] l_Coloured = { "FXMatchScore", "FXTileScore", "FXTileDestroyed", "FXStallGem", "FXFireFlyEvolve", "FXActivatePower" };
		string[] l_Ext = { "_B", "_R", "_G", "_Y", "_P" };
		return l_Plain.Concat(l_Coloured.SelectMany(c => l_Ext.Select(e => c + e)));
	}
	#endregion

	#region Generic builder
	public static Type GameType(string i_Name)
	{
		return typeof(ApplicationManager).Assembly.GetType(i_Name);
	}

	// A new object with these components, their null serialized references filled with blank placeholder children.
	public static GameObject Filled(string i_Name, params Type[] i_Types)
	{
		GameObject l_Go = new GameObject(i_Name);
		foreach (Type l_Type in i_Types)
		{
			if (l_Go.GetComponent(l_Type) == null)
			{
				l_Go.AddComponent(l_Type);
			}
		}
		foreach (Type l_Type in i_Types)
		{
			Fill(l_Go.GetComponent(l_Type));
		}
		return l_Go;
	}

	// Fills a component's null serialized references (placeholders) and wires m_Button_X to Button_X_OnClick.
	public static void Fill(Component i_Component)
	{
		for (Type l_Type = i_Component.GetType(); l_Type != null && l_Type.Assembly == typeof(ApplicationManager).Assembly; l_Type = l_Type.BaseType)
		{
			foreach (FieldInfo l_Field in l_Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool l_Serialized = (l_Field.IsPublic || l_Field.IsDefined(typeof(SerializeField), false)) && !l_Field.IsDefined(typeof(HideInInspector), false) && !l_Field.IsNotSerialized;
				if (!l_Serialized || l_Field.GetValue(i_Component) != null && !(l_Field.FieldType.IsArray && ((Array)l_Field.GetValue(i_Component)).Length == 0))
				{
					continue;
				}
				string l_Name = l_Field.Name.StartsWith("m_") ? l_Field.Name.Substring(2) : l_Field.Name;
				object l_Value = Placeholder(i_Component, l_Field.FieldType, l_Name);
				if (l_Value != null)
				{
					l_Field.SetValue(i_Component, l_Value);
				}
				UIButton l_Button = l_Value as UIButton;
				MethodInfo l_Method = i_Component.GetType().GetMethod(l_Name + "_OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (l_Button != null && l_Method != null)
				{
					l_Button.scriptWithMethodToInvoke = (MonoBehaviour)i_Component;
					l_Button.methodToInvoke = l_Method.Name;
				}
			}
		}
	}

	private static object Placeholder(Component i_Owner, Type i_Type, string i_Name)
	{
		if (i_Type.IsArray)
		{
			Type l_Element = i_Type.GetElementType();
			if (l_Element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(l_Element))
			{
				return null;
			}
			Array l_Array = Array.CreateInstance(l_Element, 3);
			for (int i = 0; i < 3; i++)
			{
				l_Array.SetValue(Placeholder(i_Owner, l_Element, i_Name + (i + 1)), i);
			}
			return l_Array;
		}
		if (i_Type == typeof(GameObject))
		{
			return Child(i_Owner, i_Name);
		}
		if (i_Type == typeof(Transform))
		{
			return Child(i_Owner, i_Name).transform;
		}
		if (i_Type == typeof(StyleSheet) || i_Type == typeof(ControlTween))
		{
			return i_Owner.GetComponent(i_Type) ?? i_Owner.gameObject.AddComponent(i_Type);
		}
		Type l_Make = i_Type == typeof(Renderer) ? typeof(MeshRenderer) : i_Type == typeof(Collider) ? typeof(BoxCollider) : i_Type;
		bool l_Outside = l_Make.Assembly == typeof(GameObject).Assembly || l_Make.Assembly == typeof(UIButton).Assembly;
		if (typeof(Component).IsAssignableFrom(l_Make) && !l_Make.IsAbstract && (l_Outside || l_Make == typeof(FXAvalaibleAbilities) || l_Make == typeof(UIScrollListWithDots)))
		{
			GameObject l_Child = Child(i_Owner, i_Name);
			if (l_Make == typeof(UIButton))
			{
				l_Child.transform.localPosition = new Vector3(0f, -0.6f * i_Owner.GetComponentsInChildren<UIButton>().Length, 0f);
				l_Child.AddComponent<BoxCollider>().size = new Vector3(1f, 0.5f, 1f);
			}
			Component l_Component = l_Child.AddComponent(l_Make);
			SpriteText l_Text = l_Component as SpriteText;
			if (l_Text != null && l_Text.Text == null)
			{
				l_Text.Text = string.Empty;
			}
			Camera l_Camera = l_Component as Camera;
			if (l_Camera != null)
			{
				l_Camera.orthographic = true;
				l_Camera.orthographicSize = 5f;
			}
			if (l_Make == typeof(FXAvalaibleAbilities) || l_Make == typeof(UIScrollListWithDots))
			{
				Fill(l_Component);
			}
			return l_Component;
		}
		if (!typeof(UnityEngine.Object).IsAssignableFrom(i_Type) && i_Type.IsClass && i_Type != typeof(string) && i_Type.IsSerializable && i_Type.GetConstructor(Type.EmptyTypes) != null)
		{
			return Activator.CreateInstance(i_Type);
		}
		return null;
	}

	private static GameObject Child(Component i_Owner, string i_Name)
	{
		GameObject l_Child = new GameObject(i_Name);
		l_Child.transform.parent = i_Owner.transform;
		l_Child.transform.localPosition = Vector3.zero;
		return l_Child;
	}
	#endregion
}
