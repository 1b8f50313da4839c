using System.Collections;
using UnityEngine;

// Screen transitions of the persistent application object: each takes a moment (real time), then calls back
public class TransitionManager : MonoBehaviour
{
	public float m_Duration = 0.3f;

	private static TransitionManager s_Instance;
	public static TransitionManager Instance
	{
		get { return s_Instance; }
	}

	void Awake()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	public void StartTransitionIn(Callback i_Callback)
	{
		StartCoroutine(Transition(i_Callback, false));
	}

	// After a transition out, the screen is unlocked (ApplicationConfig.MESSAGE.UnlockScreen is broadcast)
	public void StartTransitionOut(Callback i_Callback)
	{
		StartCoroutine(Transition(i_Callback, true));
	}

	private IEnumerator Transition(Callback i_Callback, bool i_Out)
	{
		// real time: a paused game (Time.timeScale 0) can still change screen
		float l_End = Time.realtimeSinceStartup + m_Duration;
		while (Time.realtimeSinceStartup < l_End)
		{
			yield return null;
		}
		if (i_Callback != null)
		{
			i_Callback();
		}
		if (i_Out)
		{
			Messenger.Broadcast(ApplicationConfig.MESSAGE.UnlockScreen.ToString());
		}
	}
}
