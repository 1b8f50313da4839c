// Stand-in for Unity's Vector2 (UnityEngine): 2D vector; == is approximate as in Unity.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float i_X, float i_Y) { x = i_X; y = i_Y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public static float Distance(Vector2 i_A, Vector2 i_B) { return (i_A - i_B).magnitude; }

		public static Vector2 operator +(Vector2 i_A, Vector2 i_B) { return new Vector2(i_A.x + i_B.x, i_A.y + i_B.y); }
		public static Vector2 operator -(Vector2 i_A, Vector2 i_B) { return new Vector2(i_A.x - i_B.x, i_A.y - i_B.y); }
		public static Vector2 operator -(Vector2 i_A) { return new Vector2(-i_A.x, -i_A.y); }
		public static Vector2 operator *(Vector2 i_A, float i_D) { return new Vector2(i_A.x * i_D, i_A.y * i_D); }
		public static Vector2 operator *(float i_D, Vector2 i_A) { return i_A * i_D; }
		public static Vector2 operator /(Vector2 i_A, float i_D) { return new Vector2(i_A.x / i_D, i_A.y / i_D); }
		public static bool operator ==(Vector2 i_A, Vector2 i_B) { return (i_A - i_B).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 i_A, Vector2 i_B) { return !(i_A == i_B); }

		public override bool Equals(object i_Other) { return i_Other is Vector2 l_V && x == l_V.x && y == l_V.y; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}
}
