using UnityEngine; 

public class InterstitialManager : MonoBehaviour {
    // Unique Ids
    #if UNITY_ANDROID
	const string      androidAdMobId            = "YOUR_ANDROID_ADMOB_INTERSTITIAL_ID";
    const string      iosAdMobId                = "";
    #elif UNITY_IOS
    const string      androidAdMobId            = "";
    const string      iosAdMobId                = "YOUR_IOS_ADMOB_INTERSTITIAL_ID";
    #else
    const string      androidAdMobId            = "YOUR_ANDROID_ADMOB_INTERSTITIAL_ID";
    const string      iosAdMobId                = "YOUR_IOS_ADMOB_INTERSTITIAL_ID";
    #endif

    // Unique Ids
    #if UNITY_ANDROID
    const string      androidChartboostId       = "YOUR_ANDROID_CHARTBOOST_APP_ID";
    const string      androidChartboostAppSig   = "YOUR_ANDROID_CHARTBOOST_APP_SIGNATURE";
    const string      iosChartboostId           = "";
    const string      iosChartboostAppSig       = "";
    #elif UNITY_IOS
    const string      androidChartboostId       = "";
    const string      androidChartboostAppSig   = "";
    const string      iosChartboostId           = "YOUR_IOS_CHARTBOOST_APP_ID";
    const string      iosChartboostAppSig       = "YOUR_IOS_CHARTBOOST_APP_SIGNATURE" ;
    #else
    const string      androidChartboostId       = "YOUR_ANDROID_CHARTBOOST_APP_ID";
    const string      androidChartboostAppSig   = "YOUR_ANDROID_CHARTBOOST_APP_SIGNATURE";
    const string      iosChartboostId           = "YOUR_IOS_CHARTBOOST_APP_ID";
    const string      iosChartboostAppSig       = "YOUR_IOS_CHARTBOOST_APP_SIGNATURE" ;
    #endif

    const string      chartboostInterstitialLocation = "default";
    public const string      chartboostRewardedVideoLocation = "defaultRewarded";
    const float             TimeBetweenShows        = 120;

    const string        FIRST_BOOT_KEY              = "InterstitialManagerFirstBoot";
    const string        ADS_DISABLED_KEY            = "InterstitialManagerDisableAds";

	static float        lastShow;
    static bool         firstBoot;
    static bool         adsDisabled;

	public static void JustShowedAnAd() {
		lastShow = Time.time;
	}


	void Awake () 
    {
        // read from playerprefs and determine whether this is the first boot or not
        int firstBootValue = PlayerPrefs.GetInt(FIRST_BOOT_KEY, 0);
        firstBoot = firstBootValue == 0;

        // write to prefs that we came into the game already
        PlayerPrefs.SetInt(FIRST_BOOT_KEY, 1);

        // read from playerprefs and determine whether ads are disabled
        int adsDisabledValue = PlayerPrefs.GetInt(ADS_DISABLED_KEY, 0);
        adsDisabled = adsDisabledValue == 1;

		DontDestroyOnLoad(this);
        Debug.Log("[InterstitialManager] start");
        lastShow = 0;

        if(!firstBoot) AdMob.requestInterstital(androidAdMobId, iosAdMobId);
		Chartboost.init(androidChartboostId,androidChartboostAppSig, iosChartboostId, iosChartboostAppSig, true);
        if(!firstBoot) Chartboost.cacheInterstitial (chartboostInterstitialLocation);

        ChartboostAndroid.setImpressionsUseActivities (true);
        if(!firstBoot) ChartboostAndroid.cacheRewardedVideo (chartboostRewardedVideoLocation);
	}	

	// shows an interstitial if its allowed.
	public static void ShowInterstitial () {
        Debug.Log("[InterstitialManager] checking time");
        if(adsDisabled)
            return;

        if(firstBoot)
            return;

        if(Time.time - lastShow < TimeBetweenShows)
            return;

		float random = UnityEngine.Random.value;

		if(random < 0.5) {
			if(!ShowAdMob()) ShowChartboost ();
		} else {
			if(!ShowChartboost()) ShowAdMob();
		}
	}

	public static bool ShowChartboost () {

        if(firstBoot)
            return false;

		if(Chartboost.hasCachedInterstitial(chartboostInterstitialLocation)) {
			Debug.Log("[InterstitialManager] chartboost interstitial is ready");
            lastShow = Time.time;
            Chartboost.showInterstitial(chartboostInterstitialLocation);
			return true;
		} else {
			Debug.Log("[InterstitialManager] chartboost interstitial is not ready");
            Chartboost.cacheInterstitial (chartboostInterstitialLocation);
			return false;
		}
	}

	public static bool ShowAdMob () {

        if(firstBoot)
            return false;

		if(AdMob.isInterstitalReady()) {
			Debug.Log("[InterstitialManager] admob interstitial is ready");
            lastShow = Time.time;
			AdMob.displayInterstital();
			return true;
		} else {
			Debug.Log("[InterstitialManager] admob interstitial is not ready");
			AdMob.requestInterstital (androidAdMobId, iosAdMobId);
			return false;
		}
	}

    public static void disableAds () {
        adsDisabled = true;
        PlayerPrefs.SetInt(ADS_DISABLED_KEY, 1);
    }
}
