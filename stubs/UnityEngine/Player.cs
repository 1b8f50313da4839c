// Stand-in for the Unity player loop (stand-in-only API): scenes, prefabs, frame steps, messages, coroutines, Invoke, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		class Invocation { public MonoBehaviour m_Owner; public string m_Method; public float m_Time; }
		class Prefab { public Func<GameObject> m_Build; public GameObject m_Asset; }

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static GameObject s_NewOwner;
		internal static bool s_BuildingAsset, s_Loading;
		static readonly List<string> s_SceneNames = new List<string>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Prefab> s_Prefabs = new Dictionary<string, Prefab>(StringComparer.OrdinalIgnoreCase);
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> s_Loads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();

		#region Host API
		public static void RegisterScene(string i_Name, Action i_Build)
		{
			if (!s_Scenes.ContainsKey(i_Name)) s_SceneNames.Add(i_Name);
			s_Scenes[i_Name] = i_Build;
		}
		public static void RegisterPrefab(string i_ResourcesPath, Func<GameObject> i_Build) { s_Prefabs[i_ResourcesPath] = new Prefab { m_Build = i_Build }; }

		// the first scene, now: builds it, then Awake/OnEnable (no OnLevelWasLoaded for the first scene, as in Unity)
		public static void LoadScene(string i_Name) { Load(i_Name, false); }

		// destroys the roots not kept, builds the scene, then Awake/OnEnable and OnLevelWasLoaded
		static void Load(string i_Name, bool i_SendLoaded)
		{
			if (!s_Scenes.ContainsKey(i_Name)) { Debug.LogError("Level '" + i_Name + "' couldn't be loaded because it is not registered"); return; }
			foreach (GameObject l_Go in s_Objects.ToArray()) if (l_Go.transform.parent == null && !l_Go.m_Persistent) DestroyNow(l_Go);
			s_Objects.RemoveAll(l_Go => l_Go.m_Destroyed);
			Application.loadedLevelName = i_Name;
			Application.loadedLevel = s_SceneNames.IndexOf(i_Name);
			Time.timeSinceLevelLoad = 0f;
			s_Loading = true;
			try { s_Scenes[i_Name](); }
			finally { s_Loading = false; }
			foreach (GameObject l_Go in s_Objects.ToArray()) if (l_Go.transform.parent == null) Refresh(l_Go);
			if (i_SendLoaded) Broadcast("OnLevelWasLoaded", Application.loadedLevel, true);
		}

		public static void Step(float i_DeltaTime)
		{
			Time.Advance(i_DeltaTime);
			Input.BeginFrame();
			List<Component> l_All = AllComponents();
			foreach (Component l_C in l_All)
				if (l_C.m_Live && !l_C.m_Started && !l_C.m_Destroyed) { l_C.m_Started = true; Send(l_C, "Start", null, false); }
			foreach (Component l_C in l_All) if (l_C.m_Live && l_C.m_Started && !l_C.m_Destroyed) Send(l_C, "Update", null, false);
			TickCoroutines();
			TickInvokes();
			foreach (Component l_C in l_All) if (l_C.m_Live && l_C.m_Started && !l_C.m_Destroyed) Send(l_C, "LateUpdate", null, false);
			ProcessDestroys();
			while (s_Loads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> l_Load = s_Loads[0];
				s_Loads.RemoveAt(0);
				Load(l_Load.Key, true);
				if (l_Load.Value != null) l_Load.Value.m_Done = true;
			}
		}

		public static void Reset()
		{
			foreach (GameObject l_Go in s_Objects.ToArray()) if (l_Go.transform.parent == null) DestroyNow(l_Go);
			s_Objects.Clear(); s_Scenes.Clear(); s_SceneNames.Clear(); s_Prefabs.Clear();
			s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Loads.Clear();
			s_Loading = s_BuildingAsset = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Random.Reset(); LayerMask.Reset(); Resources.Reset();
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
		}

		public static void SendApplicationPause(bool i_Pause) { Broadcast("OnApplicationPause", i_Pause, true); }
		public static void SendApplicationQuit() { Broadcast("OnApplicationQuit", null, false); }
		#endregion

		#region Engine internals
		static void Broadcast(string i_Message, object i_Value, bool i_HasValue)
		{
			foreach (Component l_C in AllComponents()) if (!l_C.m_Destroyed && l_C.gameObject.activeInHierarchy) Send(l_C, i_Message, i_Value, i_HasValue);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject l_Go in s_Objects.ToArray()) if (!l_Go.m_Destroyed) yield return l_Go;
		}
		static List<Component> AllComponents()
		{
			List<Component> l_All = new List<Component>();
			foreach (GameObject l_Go in LiveObjects()) l_All.AddRange(l_Go.m_Components);
			return l_All;
		}

		internal static Component Create(Type i_Type, GameObject i_Owner)
		{
			GameObject l_Previous = s_NewOwner;
			s_NewOwner = i_Owner;
			try { return (Component)Activator.CreateInstance(i_Type, true); }
			finally { s_NewOwner = l_Previous; }
		}

		internal static GameObject LoadPrefab(string i_Path)
		{
			Prefab l_P;
			if (!s_Prefabs.TryGetValue(i_Path, out l_P)) return null;
			if (l_P.m_Asset == null)
			{
				bool l_WasBuildingAsset = s_BuildingAsset;
				s_BuildingAsset = true;
				try { l_P.m_Asset = l_P.m_Build(); }
				finally { s_BuildingAsset = l_WasBuildingAsset; }
			}
			return l_P.m_Asset;
		}

		internal static void QueueLoad(string i_Name, AsyncOperation i_Op) { s_Loads.Add(new KeyValuePair<string, AsyncOperation>(i_Name, i_Op)); }

		// Awake / OnEnable / OnDisable of a whole tree after a change of activity
		internal static void Refresh(GameObject i_Go)
		{
			if (s_Loading || i_Go.m_Asset || i_Go.m_Destroyed) return;
			bool l_Active = i_Go.activeInHierarchy;
			foreach (Component l_C in i_Go.m_Components.ToArray()) RefreshComponent(l_C, l_Active);
			foreach (Transform l_Child in i_Go.transform.m_Children.ToArray()) Refresh(l_Child.gameObject);
		}
		internal static void RefreshComponent(Component i_C, bool i_Active)
		{
			if (i_C.m_Destroyed) return;
			if (i_Active && !i_C.m_Awoken) { i_C.m_Awoken = true; Send(i_C, "Awake", null, false); }
			i_Active = i_Active && i_C.gameObject.activeInHierarchy && !i_C.m_Destroyed;
			bool l_Live = i_Active && (!(i_C is Behaviour) || ((Behaviour)i_C).m_Enabled);
			if (!i_Active && i_C is MonoBehaviour) StopCoroutines((MonoBehaviour)i_C, null);
			if (l_Live == i_C.m_Live) return;
			i_C.m_Live = l_Live;
			Send(i_C, l_Live ? "OnEnable" : "OnDisable", null, false);
		}

		// a message by reflection: most-derived declaration first, any visibility; a returned IEnumerator runs as a coroutine
		internal static bool Send(Component i_C, string i_Method, object i_Value, bool i_HasValue)
		{
			object l_Result;
			if (!Call(i_C, i_Method, i_Value, i_HasValue, out l_Result)) return false;
			if (l_Result is IEnumerator && i_C is MonoBehaviour) StartCoroutine((MonoBehaviour)i_C, (IEnumerator)l_Result, null);
			return true;
		}
		internal static bool Call(Component i_C, string i_Method, object i_Value, bool i_HasValue, out object o_Result)
		{
			o_Result = null;
			MethodInfo l_M = FindMethod(i_C.GetType(), i_Method, i_HasValue);
			if (l_M == null) return false;
			ParameterInfo[] l_Params = l_M.GetParameters();
			object[] l_Args = null;
			if (l_Params.Length == 1)
			{
				Type l_PT = l_Params[0].ParameterType;
				l_Args = new[] { i_HasValue && i_Value != null ? i_Value : (l_PT.IsValueType ? Activator.CreateInstance(l_PT) : null) };
			}
			try { o_Result = l_M.Invoke(i_C, l_Args); }
			catch (TargetInvocationException l_E) { Debug.LogException(l_E.InnerException ?? l_E); }
			catch (ArgumentException l_E) { Debug.LogException(l_E); }
			return true;
		}
		static MethodInfo FindMethod(Type i_Type, string i_Method, bool i_HasValue)
		{
			(Type, string, bool) l_Key = (i_Type, i_Method, i_HasValue);
			MethodInfo l_Found;
			if (s_Methods.TryGetValue(l_Key, out l_Found)) return l_Found;
			for (Type l_T = i_Type; l_T != null && l_Found == null; l_T = l_T.BaseType)
			{
				foreach (MethodInfo l_M in l_T.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (l_M.Name != i_Method || l_M.IsGenericMethodDefinition) continue;
					int l_Count = l_M.GetParameters().Length;
					if (l_Count == (i_HasValue ? 1 : 0)) { l_Found = l_M; break; }
					if (l_Count <= 1 && l_Found == null) l_Found = l_M;
				}
			}
			s_Methods[l_Key] = l_Found;
			return l_Found;
		}

		#region Coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour i_Owner, IEnumerator i_Routine, string i_Name)
		{
			if (!i_Owner.gameObject.activeInHierarchy || i_Owner.m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + i_Owner.name + "' is inactive!");
				return null;
			}
			Coroutine l_Co = new Coroutine { m_Owner = i_Owner, m_Routine = i_Routine, m_Name = i_Name };
			s_Coroutines.Add(l_Co);
			Advance(l_Co);
			return l_Co;
		}
		static void Advance(Coroutine i_Co)
		{
			bool l_Next = false;
			try { l_Next = i_Co.m_Routine.MoveNext(); }
			catch (Exception l_E) { Debug.LogException(l_E); }
			if (!l_Next)
			{
				// a coroutine waiting on this one goes on at once
				i_Co.m_Done = true;
				foreach (Coroutine l_Waiter in s_Coroutines.ToArray()) if (l_Waiter.m_Wait == i_Co && !l_Waiter.m_Done && !l_Waiter.m_Owner.m_Destroyed) Advance(l_Waiter);
				return;
			}
			object l_Wait = i_Co.m_Routine.Current;
			i_Co.m_Wait = l_Wait is AsyncOperation || l_Wait is Coroutine ? l_Wait : null;
			i_Co.m_Frame = Time.frameCount + 1;
			i_Co.m_Until = l_Wait is WaitForSeconds ? Time.time + ((WaitForSeconds)l_Wait).m_Seconds : 0f;
		}
		static void TickCoroutines()
		{
			foreach (Coroutine l_Co in s_Coroutines.ToArray())
			{
				if (l_Co.m_Done || l_Co.m_Owner.m_Destroyed) { l_Co.m_Done = true; continue; }
				bool l_Ready = l_Co.m_Wait is AsyncOperation ? ((AsyncOperation)l_Co.m_Wait).isDone
					: l_Co.m_Wait is Coroutine ? ((Coroutine)l_Co.m_Wait).m_Done
					: Time.frameCount >= l_Co.m_Frame && Time.time >= l_Co.m_Until;
				if (l_Ready) Advance(l_Co);
			}
			s_Coroutines.RemoveAll(l_Co => l_Co.m_Done);
		}
		internal static void StopCoroutines(MonoBehaviour i_Owner, string i_Name)
		{
			foreach (Coroutine l_Co in s_Coroutines)
				if (l_Co.m_Owner == (object)i_Owner && (i_Name == null || l_Co.m_Name == i_Name)) l_Co.m_Done = true;
		}

		internal static void AddInvoke(MonoBehaviour i_Owner, string i_Method, float i_Time)
		{
			s_Invokes.Add(new Invocation { m_Owner = i_Owner, m_Method = i_Method, m_Time = Time.time + i_Time });
		}
		internal static void CancelInvoke(MonoBehaviour i_Owner, string i_Method)
		{
			s_Invokes.RemoveAll(l_I => l_I.m_Owner == (object)i_Owner && (i_Method == null || l_I.m_Method == i_Method));
		}
		static void TickInvokes()
		{
			foreach (Invocation l_I in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(l_I)) continue;
				if (l_I.m_Owner.m_Destroyed) { s_Invokes.Remove(l_I); continue; }
				if (Time.time < l_I.m_Time) continue;
				s_Invokes.Remove(l_I);
				if (!Send(l_I.m_Owner, l_I.m_Method, null, false)) Debug.LogError("Trying to Invoke method: " + l_I.m_Owner.GetType().Name + "." + l_I.m_Method + " couldn't be called.");
			}
		}
		#endregion

		#region Destroy
		internal static void QueueDestroy(Object i_Obj, float i_Delay) { s_Destroys.Add(new KeyValuePair<Object, float>(i_Obj, Time.time + i_Delay)); }
		static void ProcessDestroys()
		{
			for (int l_Guard = 0; l_Guard < 100; l_Guard++)
			{
				List<KeyValuePair<Object, float>> l_Due = s_Destroys.FindAll(l_D => l_D.Value <= Time.time);
				if (l_Due.Count == 0) break;
				s_Destroys.RemoveAll(l_D => l_D.Value <= Time.time);
				foreach (KeyValuePair<Object, float> l_D in l_Due) DestroyNow(l_D.Key);
			}
			s_Objects.RemoveAll(l_Go => l_Go.m_Destroyed);
		}
		internal static void DestroyNow(Object i_Obj)
		{
			if (i_Obj.m_Destroyed) return;
			GameObject l_Go = i_Obj as GameObject;
			Component l_C = i_Obj as Component;
			if (l_Go != null)
			{
				if (l_Go.transform.m_Parent != null) l_Go.transform.m_Parent.m_Children.Remove(l_Go.transform);
				l_Go.transform.m_Parent = null;
				List<GameObject> l_Tree = new List<GameObject>();
				CollectTree(l_Go, l_Tree);
				foreach (GameObject l_G in l_Tree) foreach (Component l_Comp in l_G.m_Components.ToArray()) Unplug(l_Comp);
				foreach (GameObject l_G in l_Tree) { l_G.m_Destroyed = true; foreach (Component l_Comp in l_G.m_Components) l_Comp.m_Destroyed = true; }
			}
			else if (l_C != null)
			{
				if (l_C is Transform) { Debug.LogError("Can't destroy Transform component of '" + l_C.name + "'."); return; }
				Unplug(l_C);
				l_C.gameObject.m_Components.Remove(l_C);
				l_C.m_Destroyed = true;
			}
			else i_Obj.m_Destroyed = true;
		}
		static void CollectTree(GameObject i_Go, List<GameObject> i_Tree)
		{
			i_Tree.Add(i_Go);
			foreach (Transform l_Child in i_Go.transform.m_Children.ToArray()) CollectTree(l_Child.gameObject, i_Tree);
		}
		static void Unplug(Component i_C)
		{
			if (i_C.m_Live) { i_C.m_Live = false; Send(i_C, "OnDisable", null, false); }
			if (i_C.m_Awoken && !i_C.gameObject.m_Asset) Send(i_C, "OnDestroy", null, false);
			if (i_C is MonoBehaviour) { StopCoroutines((MonoBehaviour)i_C, null); CancelInvoke((MonoBehaviour)i_C, null); }
		}
		#endregion
		#endregion
	}
}
