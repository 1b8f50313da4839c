// Stand-in for Unity's serialization-based Instantiate (UnityEngine, internal): clones a GameObject tree and remaps references into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags c_Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly object s_Skip = new object();

		internal static Object Instantiate(Object i_Original, Vector3? i_Position, Quaternion i_Rotation)
		{
			if (i_Original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject l_Source = i_Original as GameObject ?? (i_Original as Component)?.gameObject;
			if (l_Source == null)
			{
				Object l_Copy = i_Original.CloneAsset();
				l_Copy.name = i_Original.name + "(Clone)";
				return l_Copy;
			}
			Dictionary<object, object> l_Map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> l_Sources = new List<Component>();
			GameObject l_Root = CloneTree(l_Source, null, l_Map, l_Sources);
			l_Root.name = l_Source.name + "(Clone)";
			l_Root.transform.m_LocalPosition = i_Position ?? l_Source.transform.position;
			l_Root.transform.m_LocalRotation = i_Position.HasValue ? i_Rotation : l_Source.transform.rotation;
			l_Root.transform.m_LocalScale = l_Source.transform.m_LocalScale;
			foreach (Component l_Src in l_Sources) CopyFields(l_Src, l_Map[l_Src], l_Map);
			Player.Refresh(l_Root);
			return (Object)l_Map[i_Original];
		}

		static GameObject CloneTree(GameObject i_Source, Transform i_Parent, Dictionary<object, object> i_Map, List<Component> i_Sources)
		{
			GameObject l_Go = new GameObject(i_Source.name);
			l_Go.m_ActiveSelf = i_Source.m_ActiveSelf;
			l_Go.layer = i_Source.layer;
			l_Go.tag = i_Source.tag;
			Transform l_T = l_Go.transform, l_S = i_Source.transform;
			l_T.m_LocalPosition = l_S.m_LocalPosition;
			l_T.m_LocalRotation = l_S.m_LocalRotation;
			l_T.m_LocalScale = l_S.m_LocalScale;
			if (i_Parent != null) { l_T.m_Parent = i_Parent; i_Parent.m_Children.Add(l_T); }
			i_Map[i_Source] = l_Go;
			i_Map[l_S] = l_T;
			foreach (Component l_C in i_Source.m_Components)
			{
				if (l_C is Transform || l_C.m_Destroyed) continue;
				Component l_New = Player.Create(l_C.GetType(), l_Go);
				l_Go.m_Components.Add(l_New);
				i_Map[l_C] = l_New;
				i_Sources.Add(l_C);
			}
			foreach (Transform l_Child in l_S.m_Children) CloneTree(l_Child.gameObject, l_T, i_Map, i_Sources);
			return l_Go;
		}

		static void CopyFields(object i_From, object i_To, Dictionary<object, object> i_Map)
		{
			if (i_From is Behaviour) ((Behaviour)i_To).m_Enabled = ((Behaviour)i_From).m_Enabled;
			for (Type l_T = i_From.GetType(); l_T != null && l_T != typeof(MonoBehaviour) && l_T != typeof(Behaviour) && l_T != typeof(Component) && l_T != typeof(object); l_T = l_T.BaseType)
			{
				bool l_Engine = IsEngine(l_T);
				foreach (FieldInfo l_F in l_T.GetFields(c_Fields))
				{
					if ((l_F.Attributes & FieldAttributes.NotSerialized) != 0 || l_F.IsLiteral) continue;
					if (!l_Engine && (l_F.IsInitOnly || (!l_F.IsPublic && !l_F.IsDefined(typeof(SerializeField), true)) || !IsSerializable(l_F.FieldType))) continue;
					object l_V = Copy(l_F.GetValue(i_From), l_F.FieldType, i_Map, l_Engine, 0);
					if (l_V != s_Skip) l_F.SetValue(i_To, l_V);
				}
			}
		}

		// stand-ins keep all their state; game scripts keep what Unity serializes
		static bool IsEngine(Type i_T) { return i_T.Assembly == typeof(Object).Assembly; }

		static bool IsSerializable(Type i_T)
		{
			if (i_T.IsPrimitive || i_T.IsEnum || i_T == typeof(string) || typeof(Object).IsAssignableFrom(i_T)) return true;
			if (i_T.IsArray) return i_T.GetArrayRank() == 1 && !i_T.GetElementType().IsArray && IsSerializable(i_T.GetElementType());
			if (i_T.IsGenericType && i_T.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(i_T.GetGenericArguments()[0]);
			if (i_T.IsValueType && IsEngine(i_T)) return true;
			return !i_T.IsAbstract && !i_T.IsGenericType && !typeof(Delegate).IsAssignableFrom(i_T) && i_T.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Copy(object i_V, Type i_T, Dictionary<object, object> i_Map, bool i_Engine, int i_Depth)
		{
			object l_Mapped;
			if (i_V is Object) return i_Map.TryGetValue(i_V, out l_Mapped) ? l_Mapped : i_V;
			if (i_V is Delegate) return s_Skip;
			if (i_V == null)
			{
				// Unity's serializer never leaves these null (an AnimationCurve stays null here: "no curve")
				if (i_Engine || i_Depth > 7 || typeof(Object).IsAssignableFrom(i_T) || IsEngine(i_T)) return null;
				if (i_T == typeof(string)) return "";
				if (i_T.IsArray) return Array.CreateInstance(i_T.GetElementType(), 0);
				return i_T.IsValueType || i_T.IsInterface || i_T.IsAbstract ? null : Activator.CreateInstance(i_T, true);
			}
			Type l_T = i_V.GetType();
			if (l_T.IsPrimitive || l_T.IsEnum || i_V is string) return i_V;
			if (i_V is Array)
			{
				Array l_A = (Array)i_V;
				Array l_Copy = Array.CreateInstance(l_T.GetElementType(), l_A.Length);
				for (int i = 0; i < l_A.Length; i++) l_Copy.SetValue(Copy(l_A.GetValue(i), l_T.GetElementType(), i_Map, i_Engine, i_Depth + 1), i);
				return l_Copy;
			}
			if (i_V is IList && l_T.IsGenericType)
			{
				IList l_L = (IList)Activator.CreateInstance(l_T);
				Type l_E = l_T.GetGenericArguments()[0];
				foreach (object l_Item in (IList)i_V) l_L.Add(Copy(l_Item, l_E, i_Map, i_Engine, i_Depth + 1));
				return l_L;
			}
			if (i_V is IDictionary && l_T.IsGenericType)
			{
				IDictionary l_D = (IDictionary)Activator.CreateInstance(l_T);
				Type l_E = l_T.GetGenericArguments()[1];
				foreach (DictionaryEntry l_Item in (IDictionary)i_V) l_D[l_Item.Key] = Copy(l_Item.Value, l_E, i_Map, i_Engine, i_Depth + 1);
				return l_D;
			}
			if (l_T.IsDefined(typeof(SerializableAttribute), false) && !(l_T.IsValueType && IsEngine(l_T)))
			{
				object l_New = l_T.IsValueType ? i_V : Activator.CreateInstance(l_T, true);
				bool l_Engine = IsEngine(l_T);
				for (Type l_B = l_T; l_B != null && l_B != typeof(object) && l_B != typeof(ValueType); l_B = l_B.BaseType)
					foreach (FieldInfo l_F in l_B.GetFields(c_Fields))
					{
						if ((l_F.Attributes & FieldAttributes.NotSerialized) != 0 || l_F.IsLiteral) continue;
						if (!l_Engine && (l_F.IsInitOnly || (!l_F.IsPublic && !l_F.IsDefined(typeof(SerializeField), true)) || !IsSerializable(l_F.FieldType))) continue;
						object l_V = Copy(l_F.GetValue(i_V), l_F.FieldType, i_Map, l_Engine, i_Depth + 1);
						if (l_V != s_Skip) l_F.SetValue(l_New, l_V);
					}
				return l_New;
			}
			return i_V;
		}
	}
}
