// Stand-in for Unity's LayerMask (UnityEngine): layer names get numbers on first use, from 8 on.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] s_BuiltIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water" };
		static readonly List<string> s_Names = new List<string>(s_BuiltIn);

		public int value;
		public static implicit operator int(LayerMask i_Mask) { return i_Mask.value; }
		public static implicit operator LayerMask(int i_Value) { return new LayerMask { value = i_Value }; }

		public static int NameToLayer(string i_Name)
		{
			int l_Index = s_Names.IndexOf(i_Name);
			if (l_Index >= 0) return l_Index;
			while (s_Names.Count < 8) s_Names.Add(null);
			if (s_Names.Count >= 32) return -1;
			s_Names.Add(i_Name);
			return s_Names.Count - 1;
		}

		internal static void Reset() { s_Names.Clear(); s_Names.AddRange(s_BuiltIn); }
	}
}
