// Stand-in for Unity's Object (UnityEngine): base of engine objects; null once destroyed, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal bool m_Destroyed;
		internal string m_Name = "";
		readonly int m_Id = ++s_NextId;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object i_Other) { return i_Other is Object l_O ? this == l_O : i_Other == null && m_Destroyed; }

		static bool IsNull(Object i_O) { return ReferenceEquals(i_O, null) || i_O.m_Destroyed; }
		public static bool operator ==(Object i_A, Object i_B)
		{
			bool l_NA = IsNull(i_A), l_NB = IsNull(i_B);
			return l_NA || l_NB ? l_NA && l_NB : ReferenceEquals(i_A, i_B);
		}
		public static bool operator !=(Object i_A, Object i_B) { return !(i_A == i_B); }
		public static implicit operator bool(Object i_O) { return !IsNull(i_O); }

		// a plain copy for assets that are not GameObjects (Material, Mesh, LightProbes...)
		internal virtual Object CloneAsset() { Object l_C = (Object)MemberwiseClone(); l_C.m_Destroyed = false; return l_C; }

		public static Object Instantiate(Object i_Original) { return Cloner.Instantiate(i_Original, null, Quaternion.identity); }

		public static void Destroy(Object i_Obj) { Destroy(i_Obj, 0f); }
		public static void Destroy(Object i_Obj, float i_Delay) { if (!IsNull(i_Obj)) Player.QueueDestroy(i_Obj, i_Delay); }
		public static void DestroyImmediate(Object i_Obj) { if (!IsNull(i_Obj)) Player.DestroyNow(i_Obj); }
		public static void DontDestroyOnLoad(Object i_Obj)
		{
			GameObject l_Go = i_Obj as GameObject ?? (i_Obj as Component)?.gameObject;
			if (l_Go != null) l_Go.transform.root.gameObject.m_Persistent = true;
		}

		public static Object[] FindObjectsOfType(Type i_Type)
		{
			List<Object> l_Found = new List<Object>();
			foreach (GameObject l_Go in Player.LiveObjects())
			{
				if (!l_Go.activeInHierarchy) continue;
				if (i_Type.IsInstanceOfType(l_Go)) l_Found.Add(l_Go);
				foreach (Component l_C in l_Go.m_Components) if (i_Type.IsInstanceOfType(l_C) && !l_C.m_Destroyed) l_Found.Add(l_C);
			}
			return l_Found.ToArray();
		}
		public static Object FindObjectOfType(Type i_Type) { Object[] l_All = FindObjectsOfType(i_Type); return l_All.Length > 0 ? l_All[0] : null; }
	}
}
