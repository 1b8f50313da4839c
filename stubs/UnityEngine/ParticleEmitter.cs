// Stand-in for Unity's legacy ParticleEmitter (UnityEngine): emission switch and a particle count.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public int particleCount { get; private set; }
		public void Emit() { particleCount++; }
		public void Emit(int i_Count) { particleCount += i_Count; }
		public void ClearParticles() { particleCount = 0; }
	}
}
