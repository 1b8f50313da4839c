// Stand-in for Prime31's ChartboostAndroid plug-in (ads, Android part): keeps the impression setting and the rewarded videos cached by location.
using System.Collections.Generic;

public static class ChartboostAndroid
{
	// Stand-in only: what was set and cached.
	public static bool ImpressionsUseActivities { get; private set; }
	public static readonly HashSet<string> CachedRewardedVideos = new HashSet<string>();

	public static void setImpressionsUseActivities(bool i_Use)
	{
		ImpressionsUseActivities = i_Use;
	}

	public static void cacheRewardedVideo(string i_Location)
	{
		CachedRewardedVideos.Add(i_Location);
	}
}
