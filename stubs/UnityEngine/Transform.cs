// Stand-in for Unity's Transform (UnityEngine): hierarchy and placement (world position = parent position + local position).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Transform m_Parent;
		internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
		internal Quaternion m_LocalRotation = Quaternion.identity;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
			set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
		}
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		// setting the parent keeps the world position, rotation and scale, as in Unity
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (value == m_Parent) return;
				for (Transform l_T = value; l_T != null; l_T = l_T.m_Parent) if (l_T == this) return;
				Vector3 l_Pos = position, l_Scale = lossyScale;
				Quaternion l_Rot = rotation;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = l_Pos;
				rotation = l_Rot;
				if (value != null)
				{
					Vector3 l_P = value.lossyScale;
					m_LocalScale = new Vector3(l_P.x != 0f ? l_Scale.x / l_P.x : m_LocalScale.x, l_P.y != 0f ? l_Scale.y / l_P.y : m_LocalScale.y, l_P.z != 0f ? l_Scale.z / l_P.z : m_LocalScale.z);
				}
				else m_LocalScale = l_Scale;
				Player.Refresh(gameObject);
			}
		}
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int i_Index) { return m_Children[i_Index]; }

		// name or path "a/b"
		public Transform Find(string i_Name)
		{
			Transform l_T = this;
			foreach (string l_Part in i_Name.Split('/'))
			{
				Transform l_Next = null;
				foreach (Transform l_C in l_T.m_Children) if (l_C.name == l_Part) { l_Next = l_C; break; }
				if (l_Next == null) return null;
				l_T = l_Next;
			}
			return l_T;
		}
		public Transform FindChild(string i_Name) { return Find(i_Name); }

		public void Rotate(Vector3 i_Euler) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(i_Euler); }
		public void Rotate(float i_X, float i_Y, float i_Z) { Rotate(new Vector3(i_X, i_Y, i_Z)); }
	}
}
