// Stand-in for Unity's WaitForSeconds (UnityEngine): a coroutine waits this many scaled seconds.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float i_Seconds) { m_Seconds = i_Seconds; }
	}
}
