// Stand-in for Unity's Keyframe (UnityEngine): one key of an AnimationCurve.
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float i_Time, float i_Value) { time = i_Time; value = i_Value; }
	}
}
