// Stand-in for Unity's Component (UnityEngine): a part of a GameObject, with Unity 4 shortcuts.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject = Player.s_NewOwner;
		internal bool m_Awoken, m_Live, m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string i_Tag) { return m_GameObject.CompareTag(i_Tag); }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type i_Type) { return m_GameObject.GetComponent(i_Type); }
		public Component GetComponent(string i_Type) { return m_GameObject.GetComponent(i_Type); }
		public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type i_Type) { return m_GameObject.GetComponents(i_Type); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type i_Type) { return m_GameObject.GetComponentInChildren(i_Type); }
		public T[] GetComponentsInChildren<T>(bool i_IncludeInactive = false) where T : Component { return m_GameObject.GetComponentsInChildren<T>(i_IncludeInactive); }
		public Component[] GetComponentsInChildren(Type i_Type, bool i_IncludeInactive = false) { return m_GameObject.GetComponentsInChildren(i_Type, i_IncludeInactive); }

		public void SendMessage(string i_Method) { m_GameObject.SendMessage(i_Method); }
		public void SendMessage(string i_Method, object i_Value) { m_GameObject.SendMessage(i_Method, i_Value); }
		public void SendMessage(string i_Method, SendMessageOptions i_Options) { m_GameObject.SendMessage(i_Method, i_Options); }
		public void SendMessage(string i_Method, object i_Value, SendMessageOptions i_Options) { m_GameObject.SendMessage(i_Method, i_Value, i_Options); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }
	}
}
