// Stand-in for Unity's Color (UnityEngine): RGBA in floats 0..1.
using System;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float i_R, float i_G, float i_B, float i_A) { r = i_R; g = i_G; b = i_B; a = i_A; }
		public Color(float i_R, float i_G, float i_B) : this(i_R, i_G, i_B, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

		public static Color operator -(Color i_A, Color i_B) { return new Color(i_A.r - i_B.r, i_A.g - i_B.g, i_A.b - i_B.b, i_A.a - i_B.a); }
		public static bool operator ==(Color i_A, Color i_B) { Color l_D = i_A - i_B; return l_D.r * l_D.r + l_D.g * l_D.g + l_D.b * l_D.b + l_D.a * l_D.a < 9.99999944E-11f; }
		public static bool operator !=(Color i_A, Color i_B) { return !(i_A == i_B); }
		public static implicit operator Color(Color32 i_C) { return new Color(i_C.r / 255f, i_C.g / 255f, i_C.b / 255f, i_C.a / 255f); }

		public override bool Equals(object i_Other) { return i_Other is Color l_C && r == l_C.r && g == l_C.g && b == l_C.b && a == l_C.a; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}
}
