// Stand-in for Unity's Coroutine (UnityEngine): a running routine; another coroutine can wait on it.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal bool m_Done;
		internal object m_Wait;
		internal int m_Frame;
		internal float m_Until;
	}
}
