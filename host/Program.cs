using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

// The Unity player's part: options, frame loop, typed commands turned into input, the screen printed as text.
public static class GameHost
{
	#region Members
	private static float m_FrameTime = 1f / 60f;
	private static bool m_Quit;
	private const float c_QuietCommand = 1f;
	private const float c_QuietBoot = 4f;
	private const float c_MaxSettle = 30f;
	#endregion

	public static bool HasQuit { get { return m_Quit; } }

	#region Start
	// Boots like Main (without reading stdin) and returns what the screen showed on the way.
	public static string Start(string[] i_Args)
	{
		int l_Seed = 0;
		int l_Fps = 60;
		string l_Save = Path.Combine(Path.GetTempPath(), "hackroute-save");
		string l_Screen = "SplashScreenClient";
		string l_Level = null;
		for (int i = 0; i + 1 < i_Args.Length; i += 2)
		{
			switch (i_Args[i])
			{
				case "--seed": l_Seed = int.Parse(i_Args[i + 1]); break;
				case "--save": l_Save = i_Args[i + 1]; break;
				case "--screen": l_Screen = i_Args[i + 1]; break;
				case "--level": l_Level = i_Args[i + 1]; break;
				case "--frames-per-second": l_Fps = int.Parse(i_Args[i + 1]); break;
				default: throw new ArgumentException("unknown option " + i_Args[i]);
			}
		}
		Player.Reset();
		m_Quit = false;
		m_FrameTime = 1f / l_Fps;
		Directory.CreateDirectory(l_Save);
		Application.persistentDataPath = l_Save;
		UnityEngine.Random.seed = l_Seed;
		Scenes.s_FirstScreen = (ApplicationConfig.SCREEN)Enum.Parse(typeof(ApplicationConfig.SCREEN), l_Screen);
		Scenes.Register();
		Prefabs.Register();
		Player.LoadScene("ApplicationLauncher");
		if (l_Level != null)
		{
			Settle(0.5f);
			ApplicationManager.Instance.LoadLevel(l_Level);
		}
		return Settle(c_QuietBoot);
	}
	#endregion

	#region Commands
	// Runs one command line, then frames until the game waits for the player; returns the printed screen(s).
	public static string Execute(string i_CommandLine)
	{
		string[] l_Words = i_CommandLine.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (l_Words.Length == 0)
		{
			return Render();
		}
		try
		{
			switch (l_Words[0])
			{
				case "tap": return Tap(string.Join(" ", l_Words.Skip(1)));
				case "swap": return Swap(int.Parse(l_Words[1]), l_Words[2]);
				case "touch": return TouchTile(int.Parse(l_Words[1]));
				case "wait": RunFrames(float.Parse(l_Words[1], System.Globalization.CultureInfo.InvariantCulture)); return Settle(c_QuietCommand);
				case "key": return Key(l_Words[1]);
				case "drag": Drag(new Vector2(Screen.width / 2f, Screen.height / 2f), new Vector2(float.Parse(l_Words[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(l_Words[2], System.Globalization.CultureInfo.InvariantCulture))); return Settle(c_QuietCommand);
				case "pause": Player.SendApplicationPause(true); return Settle(c_QuietCommand);
				case "resume": Player.SendApplicationPause(false); return Settle(c_QuietCommand);
				case "quit": Player.SendApplicationQuit(); m_Quit = true; return "bye\n";
				default: return "unknown command: " + l_Words[0] + " (tap NAME, swap TILE up|down|left|right, touch TILE, wait SECONDS, key KEYCODE, drag DX DY, pause, resume, quit)";
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			return "bad command: " + i_CommandLine + " (" + e.Message + ")";
		}
	}

	// Steps frames for a duration of game time.
	public static void RunFrames(float i_Seconds)
	{
		for (float t = 0f; t < i_Seconds; t += m_FrameTime)
		{
			Player.Step(m_FrameTime);
		}
	}

	private static string Tap(string i_Name)
	{
		UIButton l_Button = FindButton(i_Name);
		Collider l_Collider = l_Button != null ? l_Button.collider : FindWorldCollider(i_Name);
		if (l_Collider == null)
		{
			return "no button " + i_Name + "\n" + Render();
		}
		// a button at its centre, a world object (e.g. a map node) near its corner, off the buttons it holds
		Bounds l_Bounds = l_Collider.bounds;
		Vector3 l_World = l_Button != null ? l_Bounds.center : l_Bounds.center + new Vector3(l_Bounds.extents.x, l_Bounds.extents.y, 0f) * 0.9f;
		Vector3 l_Point = CameraFor(l_Collider.gameObject).WorldToScreenPoint(l_World);
		Press(l_Point, l_Point);
		return Settle(c_QuietCommand);
	}

	private static string TouchTile(int i_Tile)
	{
		TileInfo l_Tile = TileAt(i_Tile);
		if (l_Tile == null)
		{
			return "no tile " + i_Tile + "\n" + Render();
		}
		Vector3 l_Point = GameBoardManager.Instance.m_GameplayCamera.WorldToScreenPoint(l_Tile.transform.position);
		Press(l_Point, l_Point);
		return Settle(c_QuietCommand);
	}

	private static string Swap(int i_Tile, string i_Dir)
	{
		TileInfo l_Tile = TileAt(i_Tile);
		if (l_Tile == null)
		{
			return "no tile " + i_Tile + "\n" + Render();
		}
		Camera l_Camera = GameBoardManager.Instance.m_GameplayCamera;
		Vector3 l_From = l_Camera.WorldToScreenPoint(l_Tile.transform.position);
		float l_Pixels = l_Camera.WorldToScreenPoint(l_Tile.transform.position + Vector3.right * GameBoardManager.Instance.TileX).x - l_From.x;
		Vector2 l_Dir = i_Dir == "up" ? Vector2.up : i_Dir == "down" ? -Vector2.up : i_Dir == "left" ? -Vector2.right : i_Dir == "right" ? Vector2.right : Vector2.zero;
		if (l_Dir == Vector2.zero)
		{
			return "bad direction " + i_Dir;
		}
		Drag(l_From, l_Dir * l_Pixels);
		return Settle(c_QuietCommand);
	}

	private static string Key(string i_Key)
	{
		KeyCode l_Key = (KeyCode)Enum.Parse(typeof(KeyCode), i_Key, true);
		Input.PressKey(l_Key);
		Player.Step(m_FrameTime);
		Player.Step(m_FrameTime);
		return Settle(c_QuietCommand);
	}

	// A finger down at one point and up at another, one frame each.
	private static void Press(Vector2 i_Down, Vector2 i_Up)
	{
		Finger(i_Down, Vector2.zero, TouchPhase.Began);
		Finger(i_Up, i_Up - i_Down, TouchPhase.Ended);
		Input.SetTouches(new Touch[0]);
		Player.Step(m_FrameTime);
	}

	// A finger down, moved in a few steps by a delta, then up.
	private static void Drag(Vector2 i_From, Vector2 i_Delta)
	{
		const int c_Steps = 6;
		Finger(i_From, Vector2.zero, TouchPhase.Began);
		for (int i = 1; i <= c_Steps; i++)
		{
			Finger(i_From + i_Delta * i / c_Steps, i_Delta / c_Steps, TouchPhase.Moved);
		}
		Finger(i_From + i_Delta, Vector2.zero, TouchPhase.Ended);
		Input.SetTouches(new Touch[0]);
		Player.Step(m_FrameTime);
	}

	private static void Finger(Vector2 i_Position, Vector2 i_Delta, TouchPhase i_Phase)
	{
		Input.SetTouches(new Touch(0, i_Position, i_Delta, i_Phase, 1));
		Player.Step(m_FrameTime);
	}
	#endregion

	#region Waiting
	// Frames until the game waits for the player (idle and unchanged for a quiet time, capped); prints each screen met.
	private static string Settle(float i_Quiet)
	{
		StringBuilder l_Out = new StringBuilder();
		string l_Printed = null;
		string l_Sig = Signature();
		float l_QuietTime = 0f;
		for (float t = 0f; t < c_MaxSettle; t += m_FrameTime)
		{
			Player.Step(m_FrameTime);
			string l_Now = Signature();
			l_QuietTime = (IsIdle() && l_Now == l_Sig) ? l_QuietTime + m_FrameTime : 0f;
			l_Sig = l_Now;
			if (l_QuietTime >= 0.5f && l_Sig != l_Printed && l_QuietTime < i_Quiet)
			{
				l_Out.Append(Render());
				l_Printed = l_Sig;
			}
			if (l_QuietTime >= i_Quiet)
			{
				break;
			}
		}
		if (l_Sig != l_Printed || l_Out.Length == 0)
		{
			l_Out.Append(Render());
		}
		return l_Out.ToString();
	}

	private static bool IsIdle()
	{
		if (ApplicationManager.Instance != null && ApplicationManager.Instance.IsLockScreen)
		{
			return false;
		}
		if (UIManager.instance != null && UIManager.instance.IsInputLocked())
		{
			return false;
		}
		GameBoardManager l_Board = GameBoardManager.Instance;
		bool l_Popup = PopupManager.Instance != null && PopupManager.Instance.m_CurrentPopup != null;
		if (l_Board != null && !l_Popup && (l_Board.CurrentLevelInfo == null || l_Board.CurrentState != GameBoardManager.States.GridInput || l_Board.m_MatchingPieces.Count > 0))
		{
			return false;
		}
		return true;
	}

	private static string Signature()
	{
		return Application.loadedLevelName + "|" + ScreenName() + "|" + PopupNames();
	}
	#endregion

	#region Finding
	private static string Clean(string i_Name)
	{
		return i_Name.Replace("(Clone)", string.Empty).Trim();
	}

	// A live button (an enabled one first; a disabled one takes the finger and does nothing) by its object name or by the name of one of its parents (e.g. Level01).
	private static UIButton FindButton(string i_Name)
	{
		List<UIButton> l_Found = new List<UIButton>();
		foreach (UIButton l_Button in UnityEngine.Object.FindObjectsOfType(typeof(UIButton)))
		{
			if (!l_Button.gameObject.activeInHierarchy || l_Button.collider == null)
			{
				continue;
			}
			for (Transform l_T = l_Button.transform; l_T != null; l_T = l_T.parent)
			{
				if (string.Equals(Clean(l_T.name), i_Name, StringComparison.OrdinalIgnoreCase))
				{
					l_Found.Add(l_Button);
					break;
				}
			}
		}
		l_Found = l_Found.OrderBy(b => b.controlIsEnabled ? 0 : 1).ToList();
		// A button of the top popup first, then one a ui camera sees
		BasePopup l_Top = PopupManager.Instance != null ? PopupManager.Instance.m_CurrentPopup : null;
		UIButton l_InPopup = l_Top == null ? null : l_Found.FirstOrDefault(b => l_Top.GetComponentsInChildren<UIButton>().Contains(b));
		if (l_InPopup != null)
		{
			return l_InPopup;
		}
		return l_Found.FirstOrDefault(b => CameraFor(b.gameObject, false) != null) ?? l_Found.FirstOrDefault();
	}

	// A live collider that is no button, under an object of that name, or "PARENT/NAME" (e.g. Level01/NodeCollider).
	private static Collider FindWorldCollider(string i_Name)
	{
		string[] l_Path = i_Name.Split('/');
		foreach (Collider l_Collider in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
		{
			Transform l_T = l_Collider.transform;
			if (l_Collider.GetComponent<UIButton>() == null && l_T.gameObject.activeInHierarchy && l_T.parent != null
				&& string.Equals(Clean(l_T.parent.name), l_Path[0], StringComparison.OrdinalIgnoreCase)
				&& (l_Path.Length == 1 || string.Equals(Clean(l_T.name), l_Path[1], StringComparison.OrdinalIgnoreCase)))
			{
				return l_Collider;
			}
		}
		return null;
	}

	private static Camera CameraFor(GameObject i_Object, bool i_Any = true)
	{
		if (UIManager.instance != null && UIManager.instance.uiCameras != null)
		{
			foreach (EZCameraSettings l_Settings in UIManager.instance.uiCameras)
			{
				if (l_Settings != null && l_Settings.camera != null && (l_Settings.mask & (1 << i_Object.layer)) != 0)
				{
					return l_Settings.camera;
				}
			}
		}
		if (!i_Any)
		{
			return null;
		}
		foreach (Camera l_Camera in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			if ((l_Camera.cullingMask & (1 << i_Object.layer)) != 0)
			{
				return l_Camera;
			}
		}
		return Camera.main;
	}

	private static TileInfo TileAt(int i_Tile)
	{
		GameBoardManager l_Board = GameBoardManager.Instance;
		if (l_Board == null || l_Board.CurrentLevelInfo == null || i_Tile < 0 || i_Tile >= l_Board.LevelLength)
		{
			return null;
		}
		return l_Board.CurrentLevelInfo.m_GridInfos[i_Tile].m_CurrentTile;
	}

	private static string ScreenName()
	{
		GameObject l_Screen = ApplicationManager.Instance != null ? ApplicationManager.Instance.CurrentScreenObject : null;
		return l_Screen != null ? Clean(l_Screen.name) : "-";
	}

	private static string PopupNames()
	{
		if (PopupManager.Instance == null || PopupManager.Instance.m_ListPopup.Count == 0)
		{
			return "-";
		}
		return string.Join(",", PopupManager.Instance.m_ListPopup.Where(p => p != null).Select(p => Clean(p.gameObject.name)));
	}
	#endregion

	#region Render
	// The screen as text: what the objects show.
	public static string Render()
	{
		StringBuilder l_Out = new StringBuilder();
		l_Out.Append("=== scene ").Append(Application.loadedLevelName).Append(" | screen ").Append(ScreenName()).Append(" | popup ").Append(PopupNames()).Append('\n');
		if (ApplicationManager.Instance != null && ApplicationManager.Instance.CurrentScreenObject != null)
		{
			Describe(l_Out, "screen", ApplicationManager.Instance.CurrentScreenObject);
		}
		LevelButton[] l_Levels = UnityEngine.Object.FindObjectsOfType(typeof(LevelButton)).Cast<LevelButton>().OrderBy(b => b.m_LevelNum).ToArray();
		if (l_Levels.Length > 0)
		{
			RenderMap(l_Out, l_Levels);
		}
		if (LivesManager.Instance != null)
		{
			RenderLives(l_Out, LivesManager.Instance);
		}
		if (GameBoardManager.Instance != null && GameBoardManager.Instance.CurrentLevelInfo != null)
		{
			RenderBoard(l_Out, GameBoardManager.Instance);
		}
		if (PopupManager.Instance != null)
		{
			foreach (BasePopup l_Popup in PopupManager.Instance.m_ListPopup)
			{
				if (l_Popup != null)
				{
					Describe(l_Out, "popup", l_Popup.gameObject);
				}
			}
		}
		return l_Out.ToString();
	}

	// The texts and the enabled buttons of an object tree.
	private static void Describe(StringBuilder i_Out, string i_Kind, GameObject i_Root)
	{
		i_Out.Append(i_Kind).Append(' ').Append(Clean(i_Root.name)).Append(':');
		UIScrollList[] l_Lists = i_Root.GetComponentsInChildren<UIScrollList>();
		foreach (SpriteText l_Text in i_Root.GetComponentsInChildren<SpriteText>())
		{
			if (l_Text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l_Text.Text) && !l_Lists.Any(l => l.GetComponentsInChildren<SpriteText>().Contains(l_Text)))
			{
				i_Out.Append(' ').Append(Clean(l_Text.name)).Append("=\"").Append(l_Text.Text.Replace("\n", " ")).Append('"');
			}
		}
		i_Out.Append('\n');
		// Scroll lists: their items in order, the one in the middle of the view in brackets; the sprites lit ON or OFF (dots, stars)
		foreach (UIScrollList l_List in l_Lists)
		{
			i_Out.Append("  list ").Append(Clean(l_List.name)).Append(" (").Append(l_List.Count).Append(" items):");
			foreach (IUIListObject l_Item in l_List.Items)
			{
				SpriteText l_Text = l_Item.gameObject.GetComponentInChildren<SpriteText>();
				string l_Shown = l_Text != null ? l_Text.Text : l_Item.Index.ToString();
				i_Out.Append(' ').Append(Mathf.Abs(l_Item.gameObject.transform.localPosition.x) < l_List.itemSpacing / 2f ? "[" + l_Shown + "]" : l_Shown);
			}
			i_Out.Append('\n');
		}
		PackedSprite[] l_Dots = i_Root.GetComponentsInChildren<PackedSprite>().Where(p => p.CurrentAnimName == "ON" || p.CurrentAnimName == "OFF").ToArray();
		if (l_Dots.Length > 0)
		{
			i_Out.Append("  lit: ").Append(string.Join(" ", l_Dots.Select(p => p.CurrentAnimName == "ON" ? "O" : "."))).Append('\n');
		}
		i_Out.Append("  buttons:");
		foreach (UIButton l_Button in i_Root.GetComponentsInChildren<UIButton>())
		{
			if (l_Button.gameObject.activeInHierarchy && l_Button.controlIsEnabled)
			{
				i_Out.Append(" [").Append(Clean(l_Button.name)).Append(']');
			}
		}
		i_Out.Append('\n');
	}

	private static void RenderMap(StringBuilder i_Out, LevelButton[] i_Levels)
	{
		Camera l_Camera = MapManager.Instance != null ? MapManager.Instance.m_WorldCamera : null;
		if (l_Camera != null)
		{
			Vector3 l_Pos = l_Camera.transform.position;
			i_Out.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "map camera ({0:0.00}, {1:0.00}) zoom {2:0.00}\n", l_Pos.x, l_Pos.y, l_Camera.orthographicSize));
		}
		i_Out.Append("world map (level:stars, # = locked):");
		for (int i = 0; i < i_Levels.Length; i++)
		{
			LevelButton l_Level = i_Levels[i];
			if (i % 13 == 0)
			{
				i_Out.Append("\n ");
			}
			int l_Stars = l_Level.m_Stars.Count(s => s.CurrentAnimName == "ON");
			bool l_Locked = !l_Level.m_LevelBtn.controlIsEnabled;
			i_Out.Append(' ').Append(l_Level.m_LevelNum.ToString("00")).Append(':').Append(l_Locked ? "#" : new string('*', l_Stars).PadRight(3, '.'));
		}
		i_Out.Append('\n');
	}

	// The lives count and, while the regain timer runs, the time to the next life (LivesManager shows no count of its own).
	private static void RenderLives(StringBuilder i_Out, LivesManager i_Lives)
	{
		BindingFlags l_Flags = BindingFlags.Instance | BindingFlags.NonPublic;
		i_Out.Append("lives ").Append(typeof(LivesManager).GetField("m_CurrentNumberOfLives", l_Flags).GetValue(i_Lives));
		if ((bool)typeof(LivesManager).GetField("m_TimerInProgress", l_Flags).GetValue(i_Lives))
		{
			i_Out.Append(" | next life in ").Append(i_Lives.GetLivesDeltaTime());
		}
		i_Out.Append('\n');
	}

	private static void RenderBoard(StringBuilder i_Out, GameBoardManager i_Board)
	{
		LevelInfos l_Info = i_Board.CurrentLevelInfo;
		MovesLimit l_Moves = UnityEngine.Object.FindObjectOfType(typeof(MovesLimit)) as MovesLimit;
		ScoreTextField l_Score = UnityEngine.Object.FindObjectOfType(typeof(ScoreTextField)) as ScoreTextField;
		StarsTextField l_Stars = UnityEngine.Object.FindObjectOfType(typeof(StarsTextField)) as StarsTextField;
		i_Out.Append("board level ").Append(i_Board.m_CurrentLevel).Append(" (").Append(i_Board.CurrentState).Append(')');
		if (l_Moves != null)
		{
			i_Out.Append(" | ").Append(l_Moves.GetComponent<SpriteText>().Text).Append(' ').Append(l_Moves.m_MoveText.Text);
		}
		if (l_Score != null)
		{
			i_Out.Append(" | score ").Append(l_Score.m_Text.Text);
		}
		if (l_Stars != null)
		{
			i_Out.Append(" | stars ").Append(l_Stars.m_FXs.Count(f => f != null && f.activeSelf)).Append("/3");
		}
		i_Out.Append('\n');
		for (int y = 0; y < l_Info.m_Heigth; y++)
		{
			i_Out.Append(' ').Append((y * l_Info.m_Width).ToString().PadLeft(3)).Append(' ');
			for (int x = 0; x < l_Info.m_Width; x++)
			{
				i_Out.Append(' ').Append(Cell(l_Info.m_GridInfos[y * l_Info.m_Width + x]));
			}
			i_Out.Append('\n');
		}
		i_Out.Append("  (colour B R G Y P; boost - row/col chip, * bomb, @ magnet, + stall gem, f firefly; cell o route, 1 2 blocks, x cleared, # locked; ~~~ hole, AV avatar)\n");
		CardManager l_Cards = CardManager.Instance;
		if (l_Cards != null && l_Cards.CardSlot1 != null)
		{
			i_Out.Append("cards:");
			foreach (BaseCard l_Card in new BaseCard[] { l_Cards.CardSlot1, l_Cards.CardSlot2, l_Cards.CardSlot3 })
			{
				SenseiPunch l_Sensei = l_Card as SenseiPunch;
				i_Out.Append(" [").Append(Clean(l_Card.name)).Append(' ');
				i_Out.Append(l_Sensei != null ? "stock " + l_Sensei.oSenseiInv.Text.Trim() : l_Card.m_CurrentEnergy + "/" + l_Card.m_EnergyCost);
				i_Out.Append(l_Card.m_CardIsActivated ? " ACTIVE]" : "]");
			}
			i_Out.Append('\n');
		}
		CardTextField l_CardText = UnityEngine.Object.FindObjectOfType(typeof(CardTextField)) as CardTextField;
		SpriteText l_Effect = l_CardText != null ? l_CardText.GetComponentInChildren<SpriteText>() : null;
		if (l_Effect != null && !string.IsNullOrEmpty(l_Effect.Text))
		{
			i_Out.Append("card text: ").Append(l_Effect.Text).Append('\n');
		}
	}

	// Three characters: tile colour, boost, cell.
	private static string Cell(GridInfo i_Grid)
	{
		string l_GridAnim = i_Grid.GetComponent<PackedSprite>().CurrentAnimName ?? string.Empty;
		if (i_Grid.Type == GridInfo.GridType.NoTile)
		{
			return "~~~";
		}
		if (i_Grid.Type == GridInfo.GridType.Avatar)
		{
			return "AV ";
		}
		char l_Colour = '.';
		char l_Boost = ' ';
		TileInfo l_Tile = i_Grid.m_CurrentTile;
		if (l_Tile != null)
		{
			string l_Anim = l_Tile.m_PackedSprite.CurrentAnimName ?? "?_None";
			l_Colour = l_Anim[0];
			string l_Power = l_Anim.Substring(l_Anim.IndexOf('_') + 1);
			l_Boost = l_Power == "DeletionChip" ? '-' : l_Power == "FireBomb" ? '*' : l_Power == "ColorMagnet" ? '@' : l_Power == "StallGem" ? '+' : ' ';
			if (l_Tile.m_FireflyTransform != null && l_Tile.m_FireflyTransform.gameObject.activeInHierarchy)
			{
				l_Boost = 'f';
			}
		}
		char l_Mark = i_Grid.m_Locked ? '#' : l_GridAnim == "TodoNormal" ? 'o' : l_GridAnim == "Block1" ? '1' : l_GridAnim == "Block2" ? '2' : l_GridAnim == "HackRoute" ? 'x' : ' ';
		return new string(new char[] { l_Colour, l_Boost, l_Mark });
	}
	#endregion
}

public static class Program
{
	public static int Main(string[] i_Args)
	{
		Console.Write(GameHost.Start(i_Args));
		string l_Line;
		while (!GameHost.HasQuit && (l_Line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + l_Line);
			Console.Write(GameHost.Execute(l_Line));
			Console.Out.Flush();
		}
		if (!GameHost.HasQuit)
		{
			GameHost.Execute("quit");
		}
		return 0;
	}
}
