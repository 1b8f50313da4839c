// Stand-in for Unity's Time (UnityEngine): frame times, advanced by the player loop.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float i_RealDelta)
		{
			frameCount++;
			deltaTime = i_RealDelta * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += i_RealDelta;
		}
		internal static void Reset() { time = deltaTime = timeSinceLevelLoad = realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
	}
}
