// Stand-in for Prime31's Chartboost plug-in (ads): interstitials are cached by location on request and shown once; nothing is paid or fetched.
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
	private static readonly HashSet<string> s_Cached = new HashSet<string>();

	// Stand-in only: how many interstitials were shown.
	public static int ShownCount { get; private set; }

	public static void init(string i_AndroidAppId, string i_AndroidAppSignature, string i_IosAppId, string i_IosAppSignature, bool i_ShouldRequestInterstitialsInFirstSession)
	{
	}

	public static void cacheInterstitial(string i_Location)
	{
		s_Cached.Add(i_Location);
	}

	public static bool hasCachedInterstitial(string i_Location)
	{
		return s_Cached.Contains(i_Location);
	}

	public static void showInterstitial(string i_Location)
	{
		if (!s_Cached.Remove(i_Location))
		{
			return;
		}
		ShownCount++;
		Debug.Log("[Chartboost] interstitial shown: " + i_Location);
	}
}
