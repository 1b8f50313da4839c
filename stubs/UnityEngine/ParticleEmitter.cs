// Stand-in for Unity's legacy ParticleEmitter (UnityEngine): emission switch.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
