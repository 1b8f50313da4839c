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
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool i_IncludeInactive = false) where T : Component { return m_GameObject.GetComponentsInChildren<T>(i_IncludeInactive); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
	}
}
