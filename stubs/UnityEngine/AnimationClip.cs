// Stand-in for Unity's AnimationClip (UnityEngine): a named clip of some length (length is settable here).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}
}
