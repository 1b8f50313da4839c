using UnityEngine;
using System.Collections;

/// <summary>
/// First screen: once unlocked, waits m_Duration seconds then loads the world map screen.
/// </summary>
public class SplashScreenClient : UIScreen
{
	public float m_Duration = 2.0f;

	#region methods
	public override void UnlockScreen()
	{
		if (m_IsLocked)
		{
			StartCoroutine(WaitAndLoadWorldMap());
		}
		base.UnlockScreen();
	}

	private IEnumerator WaitAndLoadWorldMap()
	{
		yield return new WaitForSeconds(m_Duration);
		ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.WorldMapScreen);
	}
	#endregion
}
