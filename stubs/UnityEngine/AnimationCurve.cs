// Stand-in for Unity's AnimationCurve (UnityEngine): keys, evaluated by linear interpolation between them.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] i_Keys) { keys = i_Keys ?? new Keyframe[0]; }

		public float Evaluate(float i_Time)
		{
			if (keys.Length == 0) return 0f;
			if (i_Time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (i_Time <= keys[i].time)
				{
					Keyframe l_A = keys[i - 1], l_B = keys[i];
					return l_B.time > l_A.time ? l_A.value + (l_B.value - l_A.value) * (i_Time - l_A.time) / (l_B.time - l_A.time) : l_B.value;
				}
			return keys[keys.Length - 1].value;
		}
	}
}
