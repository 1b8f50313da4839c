// Stand-in for Unity's Vector3 (UnityEngine): 3D vector; == is approximate as in Unity.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float i_X, float i_Y, float i_Z) { x = i_X; y = i_Y; z = i_Z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { return Normalize(this); } }
		public static Vector3 Normalize(Vector3 i_V) { float l_M = i_V.magnitude; return l_M > 1E-05f ? i_V / l_M : zero; }

		public static float Distance(Vector3 i_A, Vector3 i_B) { return (i_A - i_B).magnitude; }
		public static float Dot(Vector3 i_A, Vector3 i_B) { return i_A.x * i_B.x + i_A.y * i_B.y + i_A.z * i_B.z; }
		public static Vector3 Cross(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.y * i_B.z - i_A.z * i_B.y, i_A.z * i_B.x - i_A.x * i_B.z, i_A.x * i_B.y - i_A.y * i_B.x); }
		public static float Angle(Vector3 i_From, Vector3 i_To)
		{
			return (float)Math.Acos(Mathf.Clamp(Dot(i_From.normalized, i_To.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}
		public static Vector3 Lerp(Vector3 i_A, Vector3 i_B, float i_T) { i_T = Mathf.Clamp01(i_T); return i_A + (i_B - i_A) * i_T; }
		public static Vector3 Scale(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.x * i_B.x, i_A.y * i_B.y, i_A.z * i_B.z); }

		public static Vector3 operator +(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.x + i_B.x, i_A.y + i_B.y, i_A.z + i_B.z); }
		public static Vector3 operator -(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.x - i_B.x, i_A.y - i_B.y, i_A.z - i_B.z); }
		public static Vector3 operator -(Vector3 i_A) { return new Vector3(-i_A.x, -i_A.y, -i_A.z); }
		public static Vector3 operator *(Vector3 i_A, float i_D) { return new Vector3(i_A.x * i_D, i_A.y * i_D, i_A.z * i_D); }
		public static Vector3 operator *(float i_D, Vector3 i_A) { return i_A * i_D; }
		public static Vector3 operator /(Vector3 i_A, float i_D) { return new Vector3(i_A.x / i_D, i_A.y / i_D, i_A.z / i_D); }
		public static bool operator ==(Vector3 i_A, Vector3 i_B) { return (i_A - i_B).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 i_A, Vector3 i_B) { return !(i_A == i_B); }
		public static implicit operator Vector2(Vector3 i_V) { return new Vector2(i_V.x, i_V.y); }
		public static implicit operator Vector3(Vector2 i_V) { return new Vector3(i_V.x, i_V.y, 0f); }

		public float this[int i_Index]
		{
			get { return i_Index == 0 ? x : i_Index == 1 ? y : z; }
			set { if (i_Index == 0) x = value; else if (i_Index == 1) y = value; else z = value; }
		}
		public override bool Equals(object i_Other) { return i_Other is Vector3 l_V && x == l_V.x && y == l_V.y && z == l_V.z; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}
}
