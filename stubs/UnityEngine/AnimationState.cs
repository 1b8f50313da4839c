// Stand-in for Unity's AnimationState (UnityEngine): time of one clip being played (scaled time).
namespace UnityEngine
{
	public sealed class AnimationState
	{
		float m_Start;
		internal AnimationState(string i_Name, AnimationClip i_Clip, WrapMode i_Wrap) { name = i_Name; clip = i_Clip; wrapMode = i_Wrap; }

		public string name { get; private set; }
		public AnimationClip clip { get; private set; }
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip.length; } }
		public float time { get { return (Time.time - m_Start) * speed; } set { m_Start = Time.time - (speed != 0f ? value / speed : 0f); } }
		internal bool Running { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length; } }
	}
}
