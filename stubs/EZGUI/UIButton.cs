// Stand-in for EZGUI's UIButton (UI library): a button on a collider; calls its method on TAP, tells its object of press/release/disable.
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public enum CONTROL_STATE
	{
		NORMAL,
		ACTIVE,
		DISABLED
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	[SerializeField]
	private CONTROL_STATE m_State = CONTROL_STATE.NORMAL;

	public bool controlIsEnabled
	{
		get { return m_State != CONTROL_STATE.DISABLED; }
		set { SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
	}

	public void SetControlState(CONTROL_STATE i_State)
	{
		bool l_Disabling = i_State == CONTROL_STATE.DISABLED && m_State != CONTROL_STATE.DISABLED;
		m_State = i_State;
		if (l_Disabling)
		{
			gameObject.SendMessage("OnDisabled", SendMessageOptions.DontRequireReceiver);
		}
	}

	// Called by the UIManager with the events of a pointer that pressed this button.
	public void OnInput(POINTER_INFO i_Ptr)
	{
		if (!controlIsEnabled)
		{
			return;
		}
		switch (i_Ptr.evt)
		{
		case POINTER_INFO.INPUT_EVENT.PRESS:
			m_State = CONTROL_STATE.ACTIVE;
			gameObject.SendMessage("OnPress", SendMessageOptions.DontRequireReceiver);
			break;
		case POINTER_INFO.INPUT_EVENT.RELEASE:
		case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			m_State = CONTROL_STATE.NORMAL;
			gameObject.SendMessage("OnRelease", SendMessageOptions.DontRequireReceiver);
			break;
		case POINTER_INFO.INPUT_EVENT.TAP:
			if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			{
				MethodInfo l_Method = scriptWithMethodToInvoke.GetType().GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				if (l_Method == null)
				{
					Debug.LogError("UIButton " + name + ": no method " + methodToInvoke + " on " + scriptWithMethodToInvoke.GetType().Name);
				}
				else
				{
					l_Method.Invoke(scriptWithMethodToInvoke, BindingFlags.DoNotWrapExceptions, null, null, null);
				}
			}
			break;
		}
	}
}
