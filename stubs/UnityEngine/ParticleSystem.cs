// Stand-in for Unity's ParticleSystem (UnityEngine): playing for its duration (or until stopped when looping), over scaled time; start colour.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true, playOnAwake = true;
		public Color startColor = Color.white;
		[NonSerialized] float m_Start;
		[NonSerialized] bool m_Playing;

		public bool isPlaying { get { return m_Playing && (loop || Time.time - m_Start < duration); } }
		public void Play() { m_Playing = true; m_Start = Time.time; }
		public void Stop() { m_Playing = false; }
		void OnEnable() { if (playOnAwake) Play(); }
	}
}
