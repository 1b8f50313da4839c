// Stand-in for Unity's WrapMode (UnityEngine).
namespace UnityEngine
{
	public enum WrapMode { Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
}
