// Stand-in for Unity's Application (UnityEngine): data paths, levels, frame rate.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_DataPath, s_PersistentDataPath;

		// the Assets folder of the nearest folder above the current one that has one (settable by the host)
		public static string dataPath
		{
			get
			{
				if (s_DataPath != null) return s_DataPath;
				for (DirectoryInfo l_D = new DirectoryInfo(System.AppContext.BaseDirectory); l_D != null; l_D = l_D.Parent)
					if (Directory.Exists(Path.Combine(l_D.FullName, "Assets"))) return s_DataPath = Path.Combine(l_D.FullName, "Assets");
				return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
			}
			set { s_DataPath = value; }
		}
		public static string persistentDataPath
		{
			get { return s_PersistentDataPath ?? Path.Combine(Path.GetTempPath(), "unity-persistent"); }
			set { s_PersistentDataPath = value; }
		}
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static int targetFrameRate { get; set; } = -1;

		public static AsyncOperation LoadLevelAsync(string i_Name)
		{
			AsyncOperation l_Op = new AsyncOperation();
			Player.QueueLoad(i_Name, l_Op);
			return l_Op;
		}
	}
}
