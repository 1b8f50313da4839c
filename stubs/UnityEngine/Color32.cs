// Stand-in for Unity's Color32 (UnityEngine): RGBA in bytes.
namespace UnityEngine
{
	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte i_R, byte i_G, byte i_B, byte i_A) { r = i_R; g = i_G; b = i_B; a = i_A; }
		static byte ToByte(float i_V) { return (byte)Mathf.Clamp(Mathf.RoundToInt(i_V * 255f), 0, 255); }
		public static implicit operator Color32(Color i_C) { return new Color32(ToByte(i_C.r), ToByte(i_C.g), ToByte(i_C.b), ToByte(i_C.a)); }
	}
}
