// Stand-in for Unity's Mathf (UnityEngine): float maths helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f, Infinity = float.PositiveInfinity, NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = 0.0174532924f, Rad2Deg = 57.29578f, Epsilon = float.Epsilon;

		public static float Abs(float i_V) { return Math.Abs(i_V); }
		public static int Abs(int i_V) { return Math.Abs(i_V); }
		public static float Min(float i_A, float i_B) { return i_A < i_B ? i_A : i_B; }
		public static int Min(int i_A, int i_B) { return i_A < i_B ? i_A : i_B; }
		public static float Max(float i_A, float i_B) { return i_A > i_B ? i_A : i_B; }
		public static int Max(int i_A, int i_B) { return i_A > i_B ? i_A : i_B; }
		public static float Clamp(float i_V, float i_Min, float i_Max) { return i_V < i_Min ? i_Min : i_V > i_Max ? i_Max : i_V; }
		public static int Clamp(int i_V, int i_Min, int i_Max) { return i_V < i_Min ? i_Min : i_V > i_Max ? i_Max : i_V; }
		public static float Clamp01(float i_V) { return Clamp(i_V, 0f, 1f); }
		public static float Lerp(float i_A, float i_B, float i_T) { return i_A + (i_B - i_A) * Clamp01(i_T); }
		public static float Repeat(float i_T, float i_Length) { return i_T - Floor(i_T / i_Length) * i_Length; }
		public static float Sign(float i_V) { return i_V >= 0f ? 1f : -1f; }
		public static float Sqrt(float i_V) { return (float)Math.Sqrt(i_V); }
		public static float Pow(float i_V, float i_P) { return (float)Math.Pow(i_V, i_P); }
		public static float Sin(float i_V) { return (float)Math.Sin(i_V); }
		public static float Cos(float i_V) { return (float)Math.Cos(i_V); }
		public static float Atan2(float i_Y, float i_X) { return (float)Math.Atan2(i_Y, i_X); }
		public static float Floor(float i_V) { return (float)Math.Floor(i_V); }
		public static float Ceil(float i_V) { return (float)Math.Ceiling(i_V); }
		public static float Round(float i_V) { return (float)Math.Round(i_V, MidpointRounding.ToEven); }
		public static int FloorToInt(float i_V) { return (int)Math.Floor(i_V); }
		public static int CeilToInt(float i_V) { return (int)Math.Ceiling(i_V); }
		public static int RoundToInt(float i_V) { return (int)Math.Round(i_V, MidpointRounding.ToEven); }
		public static bool Approximately(float i_A, float i_B) { return Math.Abs(i_B - i_A) < Math.Max(1E-06f * Math.Max(Math.Abs(i_A), Math.Abs(i_B)), 1.17549435E-38f * 8f); }
		public static float MoveTowards(float i_Current, float i_Target, float i_MaxDelta) { return Math.Abs(i_Target - i_Current) <= i_MaxDelta ? i_Target : i_Current + Sign(i_Target - i_Current) * i_MaxDelta; }
	}
}
