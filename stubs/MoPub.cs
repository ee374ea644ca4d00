// Stand-in for the MoPub Android plug-in: a requested interstitial is loaded on the next frame;
// a shown one closes on the next frame and the state goes back to not loaded. No ad service
// is reached.
using UnityEngine;

public class MoPubAndroidManager
{
	public enum INTERSTITIAL_STATES
	{
		AD_NOT_LOADED, AD_LOADING, AD_LOADED, AD_SHOWING
	}

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.AD_NOT_LOADED;
}

public class MoPubAndroid
{
	static string loadedAdUnit;

	public static void requestInterstitalAd(string adUnitId)
	{
		Debug.Log("[MoPub] request " + adUnitId);
		Host.Schedule(0f, null, () => {
			loadedAdUnit = adUnitId;
			MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADED;
		});
	}

	public static void showInterstitalAd()
	{
		Debug.Log("[MoPub] show " + loadedAdUnit);
		Host.Schedule(0f, null, () => {
			Debug.Log("[MoPub] closed " + loadedAdUnit);
			MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.AD_NOT_LOADED;
		});
	}
}
