// Stand-in for Unity's PlayerPrefs (UnityEngine): key/values kept in PlayerPrefs.txt under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static string s_LoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null && s_LoadedFrom == FilePath) return s_Values;
				s_LoadedFrom = FilePath;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(s_LoadedFrom))
					foreach (string l_Line in File.ReadAllLines(s_LoadedFrom))
					{
						string[] l_P = l_Line.Split('\t');
						if (l_P.Length != 3) continue;
						string l_Key = Unescape(l_P[1]), l_V = Unescape(l_P[2]);
						s_Values[l_Key] = l_P[0] == "i" ? int.Parse(l_V, CultureInfo.InvariantCulture) : l_P[0] == "f" ? float.Parse(l_V, CultureInfo.InvariantCulture) : (object)l_V;
					}
				return s_Values;
			}
		}
		static string Escape(string i_S) { return i_S.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string i_S)
		{
			StringBuilder l_B = new StringBuilder();
			for (int i = 0; i < i_S.Length; i++)
			{
				if (i_S[i] != '\\' || i + 1 >= i_S.Length) { l_B.Append(i_S[i]); continue; }
				char l_C = i_S[++i];
				l_B.Append(l_C == 't' ? '\t' : l_C == 'n' ? '\n' : l_C == 'r' ? '\r' : l_C);
			}
			return l_B.ToString();
		}
		static void Set(string i_Key, object i_Value) { Values[i_Key] = i_Value; Save(); }
		static T Get<T>(string i_Key, T i_Default) { object l_V; return Values.TryGetValue(i_Key, out l_V) && l_V is T ? (T)l_V : i_Default; }

		public static void SetInt(string i_Key, int i_Value) { Set(i_Key, i_Value); }
		public static int GetInt(string i_Key, int i_Default = 0) { return Get(i_Key, i_Default); }
		public static float GetFloat(string i_Key, float i_Default = 0f) { return Get(i_Key, i_Default); }
		public static string GetString(string i_Key, string i_Default = "") { return Get(i_Key, i_Default); }
		public static void Save()
		{
			StringBuilder l_B = new StringBuilder();
			foreach (KeyValuePair<string, object> l_KV in Values)
				l_B.Append(l_KV.Value is int ? "i" : l_KV.Value is float ? "f" : "s").Append('\t').Append(Escape(l_KV.Key)).Append('\t')
					.Append(Escape(string.Format(CultureInfo.InvariantCulture, "{0:R}", l_KV.Value))).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, l_B.ToString());
		}

		internal static void Reset() { s_Values = null; s_LoadedFrom = null; }
	}
}
