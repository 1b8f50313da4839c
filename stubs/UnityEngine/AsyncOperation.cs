// Stand-in for Unity's AsyncOperation (UnityEngine): done once the level load (or unload) has happened.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
	}
}
