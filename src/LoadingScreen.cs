using UnityEngine;
using System.Collections;

/// <summary>
/// Loading screen: shown between two screens; once the scene load and the transition are done
/// (and at least m_MinimumTime has passed), it calls the ending callback.
/// </summary>
public class LoadingScreen : UIScreen
{
	public float m_MinimumTime = 0.5f;
	private Callback m_EndingCallback = null;

	#region methods
	protected override void OnDestroy()
	{
		m_EndingCallback = null;
		base.OnDestroy();
	}

	public void SetEndindCallback(Callback i_Callback)
	{
		m_EndingCallback = i_Callback;
		StartCoroutine(WaitLoadingDone());
	}

	private IEnumerator WaitLoadingDone()
	{
		yield return new WaitForSeconds(m_MinimumTime);
		while (ApplicationManager.Instance.IsLockScreen || (ApplicationManager.Instance.Async != null && !ApplicationManager.Instance.Async.isDone))
		{
			yield return null;
		}
		if (m_EndingCallback != null)
		{
			m_EndingCallback();
		}
	}
	#endregion
}
