// Stand-in for Unity's Quaternion (UnityEngine): rotations, Euler angles in Unity's Z-X-Y order.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float i_X, float i_Y, float i_Z, float i_W) { x = i_X; y = i_Y; z = i_Z; w = i_W; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion Euler(float i_X, float i_Y, float i_Z)
		{
			float l_H = Mathf.Deg2Rad * 0.5f;
			Quaternion l_X = new Quaternion((float)Math.Sin(i_X * l_H), 0f, 0f, (float)Math.Cos(i_X * l_H));
			Quaternion l_Y = new Quaternion(0f, (float)Math.Sin(i_Y * l_H), 0f, (float)Math.Cos(i_Y * l_H));
			Quaternion l_Z = new Quaternion(0f, 0f, (float)Math.Sin(i_Z * l_H), (float)Math.Cos(i_Z * l_H));
			return l_Y * l_X * l_Z;
		}
		public static Quaternion Euler(Vector3 i_Euler) { return Euler(i_Euler.x, i_Euler.y, i_Euler.z); }

		public static Quaternion Inverse(Quaternion i_Q)
		{
			float l_N = i_Q.x * i_Q.x + i_Q.y * i_Q.y + i_Q.z * i_Q.z + i_Q.w * i_Q.w;
			return l_N > 0f ? new Quaternion(-i_Q.x / l_N, -i_Q.y / l_N, -i_Q.z / l_N, i_Q.w / l_N) : i_Q;
		}
		public static float Dot(Quaternion i_A, Quaternion i_B) { return i_A.x * i_B.x + i_A.y * i_B.y + i_A.z * i_B.z + i_A.w * i_B.w; }

		public static Quaternion operator *(Quaternion i_A, Quaternion i_B)
		{
			return new Quaternion(
				i_A.w * i_B.x + i_A.x * i_B.w + i_A.y * i_B.z - i_A.z * i_B.y,
				i_A.w * i_B.y + i_A.y * i_B.w + i_A.z * i_B.x - i_A.x * i_B.z,
				i_A.w * i_B.z + i_A.z * i_B.w + i_A.x * i_B.y - i_A.y * i_B.x,
				i_A.w * i_B.w - i_A.x * i_B.x - i_A.y * i_B.y - i_A.z * i_B.z);
		}
		public static Vector3 operator *(Quaternion i_Q, Vector3 i_V)
		{
			Vector3 l_U = new Vector3(i_Q.x, i_Q.y, i_Q.z);
			Vector3 l_T = 2f * Vector3.Cross(l_U, i_V);
			return i_V + i_Q.w * l_T + Vector3.Cross(l_U, l_T);
		}
		public static bool operator ==(Quaternion i_A, Quaternion i_B) { return Dot(i_A, i_B) > 0.999999f; }
		public static bool operator !=(Quaternion i_A, Quaternion i_B) { return !(i_A == i_B); }
		public override bool Equals(object i_Other) { return i_Other is Quaternion l_Q && x == l_Q.x && y == l_Q.y && z == l_Q.z && w == l_Q.w; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
