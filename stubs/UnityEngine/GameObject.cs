// Stand-in for Unity's GameObject (UnityEngine): components, activation, tags, layers, messages, static finds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_Asset, m_Persistent;
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string i_Name, params Type[] i_Components)
		{
			m_Name = i_Name;
			m_Asset = Player.s_BuildingAsset;
			m_Transform = (Transform)Player.Create(typeof(Transform), this);
			m_Components.Add(m_Transform);
			if (!m_Asset) Player.s_Objects.Add(this);
			foreach (Type l_T in i_Components) AddComponent(l_T);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string i_Tag) { return tag == i_Tag; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool i_Value)
		{
			if (m_ActiveSelf == i_Value) return;
			m_ActiveSelf = i_Value;
			Player.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type i_Type)
		{
			foreach (RequireComponent l_R in i_Type.GetCustomAttributes(typeof(RequireComponent), true))
				if (l_R.m_Type0 != null && GetComponent(l_R.m_Type0) == null) AddComponent(l_R.m_Type0);
			Component l_C = Player.Create(i_Type, this);
			m_Components.Add(l_C);
			if (!m_Asset && !Player.s_Loading) Player.RefreshComponent(l_C, activeInHierarchy);
			return l_C;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type i_Type)
		{
			foreach (Component l_C in m_Components) if (i_Type.IsInstanceOfType(l_C) && !l_C.m_Destroyed) return l_C;
			return null;
		}
		public Component GetComponent(string i_Type)
		{
			foreach (Component l_C in m_Components) if (l_C.GetType().Name == i_Type && !l_C.m_Destroyed) return l_C;
			return null;
		}
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), l_C => (T)l_C); }
		public Component[] GetComponents(Type i_Type) { return m_Components.FindAll(l_C => i_Type.IsInstanceOfType(l_C) && !l_C.m_Destroyed).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type i_Type)
		{
			Component[] l_All = GetComponentsInChildren(i_Type, false);
			return l_All.Length > 0 ? l_All[0] : null;
		}
		public T[] GetComponentsInChildren<T>(bool i_IncludeInactive = false) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), i_IncludeInactive), l_C => (T)l_C);
		}
		public Component[] GetComponentsInChildren(Type i_Type, bool i_IncludeInactive = false)
		{
			List<Component> l_Found = new List<Component>();
			Collect(this, i_Type, i_IncludeInactive, l_Found);
			return l_Found.ToArray();
		}
		static void Collect(GameObject i_Go, Type i_Type, bool i_IncludeInactive, List<Component> i_Found)
		{
			if (!i_IncludeInactive && !i_Go.activeInHierarchy) return;
			i_Found.AddRange(i_Go.GetComponents(i_Type));
			foreach (Transform l_Child in i_Go.transform.m_Children.ToArray()) Collect(l_Child.gameObject, i_Type, i_IncludeInactive, i_Found);
		}

		public void SendMessage(string i_Method) { SendMessage(i_Method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string i_Method, SendMessageOptions i_Options) { SendMessage(i_Method, null, false, i_Options); }
		public void SendMessage(string i_Method, object i_Value, SendMessageOptions i_Options) { SendMessage(i_Method, i_Value, true, i_Options); }
		void SendMessage(string i_Method, object i_Value, bool i_HasValue, SendMessageOptions i_Options)
		{
			bool l_Received = false;
			if (activeInHierarchy)
				foreach (Component l_C in m_Components.ToArray())
					if (!l_C.m_Destroyed && Player.Send(l_C, i_Method, i_Value, i_HasValue)) l_Received = true;
			if (!l_Received && i_Options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + i_Method + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string i_Name)
		{
			string[] l_Path = i_Name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject l_Go in Player.LiveObjects())
			{
				if (!l_Go.activeInHierarchy || l_Go.name != l_Path[0] || (l_Path.Length > 1 && l_Go.transform.parent != null)) continue;
				if (l_Path.Length == 1) return l_Go;
				Transform l_T = l_Go.transform.Find(l_Path[1]);
				if (l_T != null && l_T.gameObject.activeInHierarchy) return l_T.gameObject;
			}
			return null;
		}

		// Unity 4 shortcut properties
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}
}
