// Stand-in for Unity's Resources (UnityEngine): registered prefab assets, else files under Assets/Resources as TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, TextAsset> s_Texts = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string i_Path) { return Load(i_Path, typeof(Object)); }
		public static Object Load(string i_Path, Type i_Type)
		{
			GameObject l_Prefab = Player.LoadPrefab(i_Path);
			if (l_Prefab != null)
			{
				if (i_Type.IsInstanceOfType(l_Prefab)) return l_Prefab;
				return typeof(Component).IsAssignableFrom(i_Type) ? l_Prefab.GetComponent(i_Type) : null;
			}
			if (!i_Type.IsAssignableFrom(typeof(TextAsset))) return null;
			TextAsset l_Text;
			if (s_Texts.TryGetValue(i_Path, out l_Text)) return l_Text;
			string l_Full = Path.Combine(Application.dataPath, "Resources", i_Path);
			string l_Dir = Path.GetDirectoryName(l_Full), l_Name = Path.GetFileName(l_Full);
			if (!Directory.Exists(l_Dir)) return null;
			foreach (string l_File in Directory.GetFiles(l_Dir))
			{
				if (l_File.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) || !string.Equals(Path.GetFileNameWithoutExtension(l_File), l_Name, StringComparison.OrdinalIgnoreCase)) continue;
				return s_Texts[i_Path] = new TextAsset(Path.GetFileNameWithoutExtension(l_File), File.ReadAllBytes(l_File));
			}
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }

		internal static void Reset() { s_Texts.Clear(); }
	}
}
