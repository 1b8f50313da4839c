// Stand-in for Unity's Mathf (UnityEngine): float maths helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = 0.0174532924f, Rad2Deg = 57.29578f;

		public static float Abs(float i_V) { return Math.Abs(i_V); }
		public static int Abs(int i_V) { return Math.Abs(i_V); }
		public static float Min(float i_A, float i_B) { return i_A < i_B ? i_A : i_B; }
		public static int Min(int i_A, int i_B) { return i_A < i_B ? i_A : i_B; }
		public static float Max(float i_A, float i_B) { return i_A > i_B ? i_A : i_B; }
		public static int Max(int i_A, int i_B) { return i_A > i_B ? i_A : i_B; }
		public static float Clamp(float i_V, float i_Min, float i_Max) { return i_V < i_Min ? i_Min : i_V > i_Max ? i_Max : i_V; }
		public static int Clamp(int i_V, int i_Min, int i_Max) { return i_V < i_Min ? i_Min : i_V > i_Max ? i_Max : i_V; }
		public static float Clamp01(float i_V) { return Clamp(i_V, 0f, 1f); }
		public static float Sin(float i_V) { return (float)Math.Sin(i_V); }
		public static float Cos(float i_V) { return (float)Math.Cos(i_V); }
		public static float Floor(float i_V) { return (float)Math.Floor(i_V); }
		public static int CeilToInt(float i_V) { return (int)Math.Ceiling(i_V); }
		public static int RoundToInt(float i_V) { return (int)Math.Round(i_V, MidpointRounding.ToEven); }
	}
}
