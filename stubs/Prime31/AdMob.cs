// Stand-in for Prime31's AdMob plug-in (ads): an interstitial is loaded on request and shown once; nothing is paid or fetched.
using UnityEngine;

public static class AdMob
{
	private static bool s_Ready;

	// Stand-in only: how many interstitials were shown.
	public static int ShownCount { get; private set; }

	public static void requestInterstital(string i_AndroidUnitId, string i_IosUnitId)
	{
		s_Ready = true;
	}

	public static bool isInterstitalReady()
	{
		return s_Ready;
	}

	public static void displayInterstital()
	{
		if (!s_Ready)
		{
			return;
		}
		s_Ready = false;
		ShownCount++;
		Debug.Log("[AdMob] interstitial shown");
	}
}
