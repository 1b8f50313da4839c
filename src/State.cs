using UnityEngine;

// A state of a StateMachine4: the component is enabled (its Update runs) only while it is the current state
public class State : MonoBehaviour
{
	private bool m_IsCurrent = false;

	public virtual void Enter()
	{
		m_IsCurrent = true;
		enabled = true;
	}

	public virtual void Exit()
	{
		m_IsCurrent = false;
		enabled = false;
	}

	protected virtual void OnEnable()
	{
		if (!m_IsCurrent)
		{
			enabled = false;
		}
	}
}
