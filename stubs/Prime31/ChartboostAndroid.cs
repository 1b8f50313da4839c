// Stand-in for Prime31's ChartboostAndroid plug-in (ads, Android part): the calls are accepted and do nothing.

public static class ChartboostAndroid
{
	public static void setImpressionsUseActivities(bool i_Use)
	{
	}

	public static void cacheRewardedVideo(string i_Location)
	{
	}
}
