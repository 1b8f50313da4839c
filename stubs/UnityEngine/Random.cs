// Stand-in for Unity's Random (UnityEngine): Unity 4 style seedable generator (System.Random inside).
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Random = new System.Random(s_Seed);

		public static int seed { get { return s_Seed; } set { s_Seed = value; s_Random = new System.Random(value); } }
		public static float value { get { return (float)s_Random.NextDouble(); } }
		// max exclusive
		public static int Range(int i_Min, int i_Max) { return i_Min < i_Max ? s_Random.Next(i_Min, i_Max) : i_Min == i_Max ? i_Min : s_Random.Next(i_Max + 1, i_Min + 1); }
		// max inclusive
		public static float Range(float i_Min, float i_Max) { return i_Min + (i_Max - i_Min) * (float)s_Random.NextDouble(); }

		internal static void Reset() { seed = System.Environment.TickCount; }
	}
}
