using System;
using System.Collections.Generic;
using UnityEngine;

// State machine whose states are the State components (named after the enum values) on the same object
public class StateMachine4 : MonoBehaviour
{
	private class Transition
	{
		public int m_To;
		public Func<bool> m_Condition;
	}

	private StateMachine m_Machine = new StateMachine();
	private Dictionary<int, List<Transition>> m_Transitions = new Dictionary<int, List<Transition>>();
	private bool m_Started = false;

	protected void AddTransition(Enum i_From, Enum i_To, Func<bool> i_Condition)
	{
		Transition l_Transition = new Transition();
		l_Transition.m_To = AddState(i_To);
		l_Transition.m_Condition = i_Condition;
		m_Transitions[AddState(i_From)].Add(l_Transition);
	}

	protected void SetDefaultState(Enum i_State)
	{
		int l_State = AddState(i_State);
		m_Started = true;
		m_Machine.SetState(l_State);
		OnStateChange(-1, l_State);
	}

	// Takes the first true transition of the current state (one a frame)
	protected virtual void Update()
	{
		if (!m_Started)
		{
			return;
		}
		int l_Current = m_Machine.GetCurrentState();
		foreach (Transition l_Transition in m_Transitions[l_Current])
		{
			if (l_Transition.m_Condition())
			{
				m_Machine.SetState(l_Transition.m_To);
				OnStateChange(l_Current, l_Transition.m_To);
				return;
			}
		}
	}

	protected virtual void OnStateChange(int i_From, int i_To)
	{
	}

	private int AddState(Enum i_State)
	{
		int l_Id = Convert.ToInt32(i_State);
		if (m_Machine.AddState(l_Id))
		{
			m_Transitions.Add(l_Id, new List<Transition>());
			Type l_Type = GetType().Assembly.GetType(i_State.ToString());
			State l_State = l_Type == null ? null : GetComponent(l_Type) as State;
			if (l_State != null)
			{
				l_State.enabled = false;
				m_Machine.AddCallback(l_Id, StateMachine.CallbackType.LOAD, l_State.Enter);
				m_Machine.AddCallback(l_Id, StateMachine.CallbackType.UNLOAD, l_State.Exit);
			}
			else
			{
				Debug.LogWarning("[StateMachine4] No State component " + i_State + " on " + name);
			}
		}
		return l_Id;
	}
}
