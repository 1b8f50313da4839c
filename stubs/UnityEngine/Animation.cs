// Stand-in for Unity's legacy Animation (UnityEngine): plays named clips over scaled time; an unknown clip is a blank 1 s placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		[NonSerialized] Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		[NonSerialized] AnimationState m_Current;

		public AnimationState this[string i_Name]
		{
			get
			{
				AnimationState l_S;
				if (!m_States.TryGetValue(i_Name, out l_S))
				{
					AnimationClip l_Clip = clip != null && clip.name == i_Name ? clip : new AnimationClip { name = i_Name };
					m_States[i_Name] = l_S = new AnimationState(i_Name, l_Clip, l_Clip.wrapMode != WrapMode.Default ? l_Clip.wrapMode : wrapMode);
				}
				return l_S;
			}
		}
		public AnimationClip GetClip(string i_Name) { return this[i_Name].clip; }

		public bool Play() { return Play(clip != null ? clip.name : ""); }
		public bool Play(string i_Name)
		{
			m_Current = this[i_Name];
			m_Current.time = 0f;
			return true;
		}
		public void Stop() { m_Current = null; }
		public bool isPlaying { get { return m_Current != null && m_Current.Running; } }
		public bool IsPlaying(string i_Name) { return isPlaying && m_Current.name == i_Name; }
	}
}
