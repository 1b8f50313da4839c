// Stand-in for Unity's Screen (UnityEngine): a 640 x 960 portrait screen by default; the host may set the size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
		public static int sleepTimeout { get; set; }
	}
}
