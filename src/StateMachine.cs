/*
 * Keeps a table of integer states, each with up to five optional callbacks, and runs the current
 * state's callback when the owner calls OnUpdate, OnLateUpdate or OnFixedUpdate. A state must be
 * registered with AddState before AddCallback or SetState accept it. SetState runs the old state's
 * unload callback, switches, then runs the new state's load callback. Until the first successful
 * SetState, the per-frame methods do nothing.
 */
using System.Collections.Generic;

public class StateMachine
{
	public enum CallbackType
	{
		UPDATE			= 0,
		LATE_UPDATE		= 1,
		FIXED_UPDATE	= 2,
		LOAD			= 3,
		UNLOAD			= 4,
	}


	public StateMachine ()
	{
	}

	public void Init()
	{
	}

	public void Destroy ()
	{
		if( m_NewStateList != null )
		{
			m_NewStateList.Clear();
		}

		m_NewStateList = null;
	}

	/// <summary>
	/// Returns false for a state number already registered, leaving its existing callbacks
	/// untouched.
	/// </summary>
	public bool AddState( int ai_NewState )
	{
		if( !m_NewStateList.ContainsKey( ai_NewState ) )
		{
			m_NewStateList.Add( ai_NewState, new CallbackList() );

			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns false when the state is not registered; assigning the same type again replaces the
	/// earlier callback, and passing null clears it.
	/// </summary>
	public bool AddCallback( int ai_State, CallbackType ao_CallbackType, Callback ao_Callback )
	{
		if( m_NewStateList.ContainsKey( ai_State ) )
		{
			switch( ao_CallbackType )
			{
			case CallbackType.UPDATE:
				m_NewStateList[ ai_State ].mo_UpdateCallback = ao_Callback;
				break;
			case CallbackType.LATE_UPDATE:
				m_NewStateList[ ai_State ].mo_LateUpdateCallback = ao_Callback;
				break;
			case CallbackType.FIXED_UPDATE:
				m_NewStateList[ ai_State ].mo_FixedUpdateCallback = ao_Callback;
				break;
			case CallbackType.LOAD:
				m_NewStateList[ ai_State ].mo_LoadStateCallback = ao_Callback;
				break;
			case CallbackType.UNLOAD:
				m_NewStateList[ ai_State ].mo_UnloadStateCallback = ao_Callback;
				break;
			
			default:
				UnityEngine.Debug.LogWarning( "Unknown State machine callback type: " + ao_CallbackType.ToString() );
				return false;
			}

			return true;
		}

		return false;
	}

	public bool SetState( int ai_State )
	{
		if( m_NewStateList.ContainsKey( ai_State ) )
		{
			// Setting the current state again does nothing but still returns true, so SetState(2)
			// twice runs the load callback once; the first call always switches, even for state 0,
			// which m_CurrentState already holds by default.
			if( !m_FirstStateSetted || m_CurrentState != ai_State )
			{
				CallBackUnload();

				m_CurrentState = ai_State;

				CallBackLoad();

				m_FirstStateSetted = true;
			}
			return true;
		}
		else
		{
			UnityEngine.Debug.LogWarning( "This state wasn't added in this state machine: " + ai_State );
		}

		return false;
	}

	public int GetCurrentState()
	{
		return m_CurrentState;
	}

	/// <summary>
	/// Skipped before the first state is set, because m_CurrentState then names no loaded state.
	/// </summary>
	void CallBackUnload()
	{
		if( m_FirstStateSetted )
		{
			Callback lo_UnloadCallback = m_NewStateList[ m_CurrentState ].mo_UnloadStateCallback;

			if( lo_UnloadCallback != null )
			{
				lo_UnloadCallback();
			}
		}
	}

	void CallBackLoad()
	{
		Callback lo_LoadCallback = m_NewStateList[ m_CurrentState ].mo_LoadStateCallback;

		if( lo_LoadCallback != null )
		{
			lo_LoadCallback();
		}
	}
	
	public void OnUpdate ()
	{
		if( m_FirstStateSetted )
		{
			Callback lo_UpdateCallback = m_NewStateList[ m_CurrentState ].mo_UpdateCallback;
			
			if( lo_UpdateCallback != null )
			{
				lo_UpdateCallback();
			}
		}
	}
	
	public void OnLateUpdate()
	{
		if( m_FirstStateSetted )
		{
			Callback lo_LateUpdateCallback = m_NewStateList[ m_CurrentState ].mo_LateUpdateCallback;
			
			if( lo_LateUpdateCallback != null )
			{
				lo_LateUpdateCallback();
			}
		}
	}
	
	public void OnFixedUpdate()
	{
		if( m_FirstStateSetted )
		{
			Callback lo_FixedUpdateCallback = m_NewStateList[ m_CurrentState ].mo_FixedUpdateCallback;
			
			if( lo_FixedUpdateCallback != null )
			{
				lo_FixedUpdateCallback();
			}
		}
	}

	/// <summary>
	/// Holds one entry per state; slots never assigned stay null and are skipped when invoked.
	/// </summary>
	private class CallbackList
	{
		public Callback mo_UpdateCallback;
		public Callback mo_LateUpdateCallback;
		public Callback mo_FixedUpdateCallback;
		public Callback mo_LoadStateCallback;
		public Callback mo_UnloadStateCallback;

		public CallbackList()
		{
			mo_UpdateCallback = null;
			mo_LateUpdateCallback = null;
			mo_FixedUpdateCallback = null;
			mo_LoadStateCallback = null;
			mo_UnloadStateCallback = null;
		}
	}

	private int m_CurrentState;
	/// <summary>
	/// Checked before every per-frame callback read; false until the first SetState succeeds.
	/// </summary>
	private bool m_FirstStateSetted = false;
	private Dictionary< int, CallbackList > m_NewStateList = new Dictionary<int, CallbackList> ();
}
