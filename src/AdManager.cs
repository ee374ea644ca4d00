/*
 * Shows ads from two networks through one static class: an AdMob banner held in bannerView, and
 * MoPub full-screen ads whose lifecycle is tracked in the shared
 * MoPubAndroidManager.INTERSTITIAL_AD_STATE. RequestAdMobInterstitial raises Constants.PlayCount
 * and preloads a MoPub video on every third count, or a MoPub interstitial otherwise.
 * ShowAdmonInterstitial then displays whatever has loaded. The load methods request an ad only
 * when the state is neither AD_LOADED nor AD_LOADING, and then set AD_LOADING. ShowMopubContent
 * shows only from AD_LOADED and sets AD_SHOWING. Most entry points return early when
 * PreferenceManager.AdsRemoved is set.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using com.valririo.androidnative;
using com.valririo;
using P31RestKit;



public class AdManager
{	
	
        public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
        public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
        public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";
	public const string FB_LIKE = "https://www.facebook.com";
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
	public const string HeyzapSDK_PublisherID = "YOUR_HEYZAP_PUBLISHER_ID"; 
	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	public const string PH_GAMELAUNCH ="game_launch";
	public const string PH_GAMELAUNCH_ADS = "ads_game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	public const string PH_MOPUB = "mopub_ads";
    public const string PH_MOREGAMES = "more_games";
		public const string PH_GANGWARSPROMO = "gangwars_promo";
		public const string PH_GANGWARSLEADERBOARDPROMO = "gangwars_leaderboard_promo";
	public const string PH_INAPPOPEN = "iap_open";

	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;

	public const int PLATFORM = 0;
	
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
    public static bool Islaunched = false;
	public static bool isRateUsShowing = false;
	public static bool TAPJOY_INIT = false;
	
	// Mobile Ad State
	public static BannerView bannerView = null;
	public static InterstitialAd interstitial = null;

    /// <summary>
    /// Set by loadBanner as soon as LoadAd returns, before any ad has actually arrived; nothing in
    /// this class sets it back to false.
    /// </summary>
    public static bool isBannerLoaded = false;
	public static bool areAdsInitialized = false;
	public static bool isExitPressed = false;
	
	public static void  RequestAdmobBanner()
	{
		// Only builds the view, a standard Banner at the bottom of the screen; no ad is requested
		// until loadBanner calls LoadAd.
		bannerView = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Bottom);
	}

	public static void ShowAdmobBanner()
	{
		
		// Before the first loadBanner or RequestAdmobBanner call bannerView is null, so showing or
		// hiding is then a no-op instead of an exception.
		if(bannerView!=null)
		{
			bannerView.Show();
		}
	}

	public static void HideAdmobBanner()
	{
		
		if(bannerView!=null)
		{
			bannerView.Hide();
		}
	}
	public static void RequestAdMobInterstitial()
	{
		
		if(PreferenceManager.AdsRemoved)
		{
			return;
		}
		// The count is raised before the modulo test, so the new value picks the ad: PlayCount 2
		// becomes 3, 3 % 3 == 0, and a video is loaded; 3 becomes 4 and an interstitial is loaded.
		// Players with ads removed never advance the count.
		Constants.PlayCount++;	
		
		UnityEngine.Debug.Log ("Mopub load request in ad mob");
		if(Constants.PlayCount % 3 == 0) {
			UnityEngine.Debug.Log ("Mopub video request from ad mob");
			LoadMopubVideo ();	
		}
		else if(Constants.PlayCount % 3 != 0) {	
			UnityEngine.Debug.Log ("Mopub full request from ad mob");
			LoadMopubInterstitial();
		}
		
	}

	public static void ShowAdmonInterstitial()
	{
		if(PreferenceManager.AdsRemoved)
		{
			return;
		}
		
		// Both branches call ShowMopubContent, so the PlayCount test only picks the log line;
		// whichever ad the last request loaded is the one shown.
		if(PreferenceManager.HasPlayedOnce() && Constants.PlayCount % 3 == 0) {
			
			
			UnityEngine.Debug.Log ("Mopub video show call");
			ShowMopubContent();		
		}
		else if(PreferenceManager.HasPlayedOnce ()&& Constants.PlayCount % 3 != 0) {
			
			UnityEngine.Debug.Log ("Mopub full show call");
			ShowMopubContent ();
		}
		// On the very first call nothing is shown: the increment made by the preceding
		// RequestAdMobInterstitial is undone and the flag is stored, so the every-third-play cycle
		// effectively starts with the second play.
		if(!PreferenceManager.HasPlayedOnce())
		{
			Constants.PlayCount--;
			PreferenceManager.SetHasPlayedOnce(true);
		}
		
	}
	
	public static void cacheChartBoost()
	{
		    
	}
	
	public static void showChartBoost()
	{
		   
	}
	public static void loadBanner()
	{
		if(!PreferenceManager.AdsRemoved) 
		{
			// Any exception from creating the view or requesting the ad is caught and dropped,
			// leaving isBannerLoaded unchanged.
			try
			{
				// The view is created lazily on the first call; later calls reuse it and only ask
				// for a fresh ad.
				if(bannerView == null)
					RequestAdmobBanner();
				bannerView.LoadAd(new AdRequest.Builder().Build());
				isBannerLoaded = true;
			}
			catch
			{
				
			}
		}
	}
	
	public static void showAdmob()
	{
		// Showing is skipped once ads are removed, but hideAdmob has no such check, so a banner
		// already on screen can still be hidden after AdsRemoved becomes true.
		if(!PreferenceManager.AdsRemoved) 
		{
			try
			{
				ShowAdmobBanner();
			}
			catch
			{
				
			}
		}
		
	}
	
	public static void hideAdmob()
	{
		try
		{
			HideAdmobBanner();
			Debug.Log("Banner is now Hide");
		}
		catch
		{
			
		}
	}


	#region helperFunctions
	
	

	public void HandleAdLoaded(object sender,EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
		// Reacts to a banner load by showing it through showAdmob, which re-checks AdsRemoved
		// before calling Show.
		AdManager.showAdmob();
		   
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		
	    // Only logs the SDK message; bannerView and isBannerLoaded keep their values and no retry
	    // is scheduled.
	    Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
		
		
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
		
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
		
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
		
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}
	
	


	// Interstital callback

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
		
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
		
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
		
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}
	#endregion

    public static void ShowPHContent(string tag)
    {
		// Forwards the placement tag to the Upsight component; unlike the MoPub paths there is no
		// AdsRemoved check.
		upSightAdmanager.SendContentRequest(tag);
    }

    public static UpsightAdmanager upSightAdmanager
    {
        get
        {
            // Looked up on every access, so each call searches the scene for the object tagged
            // UpsightManager; if none exists FindGameObjectWithTag returns null and GetComponent
            // throws.
            return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
        }
    }
	public static void LoadMopubInterstitial() 
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubInterstitial");
		if(!PreferenceManager.AdsRemoved) 
		{
			// Requests only from a state other than AD_LOADED or AD_LOADING, then marks AD_LOADING
			// at once, so repeated calls before the SDK answers send no duplicate request. An ad
			// left in AD_SHOWING matches neither, so the next call loads a new one.
			if(MoPubAndroidManager.INTERSTITIAL_AD_STATE!=MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADED && MoPubAndroidManager.INTERSTITIAL_AD_STATE!=MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADING) {
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
                MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE=MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADING;

			}
			else {
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}
	public static void LoadMopubVideo() 
	{
		
		Debug.Log("AD_LOG: ADManager.LoadMopubVideo");
		if(!PreferenceManager.AdsRemoved) 
		{
			if(MoPubAndroidManager.INTERSTITIAL_AD_STATE!=MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADED && MoPubAndroidManager.INTERSTITIAL_AD_STATE!=MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADING) {
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
				// Uses the same request call and the same state field as LoadMopubInterstitial and
				// differs only in the ad unit id, so a loaded or loading interstitial blocks a
				// video request and the reverse.
				MoPubAndroid.requestInterstitalAd(MP_VIDEO);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE=MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADING;
				
			}
			else {
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}
	
	public static void ShowMopubContent() 
	{
		
		Debug.Log("AD_LOG: ADManager.ShowMopubContent");
		
		if(!PreferenceManager.AdsRemoved) 
		{
			Debug.Log ("AD_LOG: Mopub full show");
			// Shows only an ad in AD_LOADED and moves it to AD_SHOWING, which lets the next load
			// call request again; any other state just logs.
			if(MoPubAndroidManager.INTERSTITIAL_AD_STATE==MoPubAndroidManager.INTERSTITIAL_STATES.AD_LOADED ) {
				MoPubAndroid.showInterstitalAd();
				MoPubAndroidManager.INTERSTITIAL_AD_STATE=MoPubAndroidManager.INTERSTITIAL_STATES.AD_SHOWING;
				
			}
			else {
				Debug.Log("AD_LOG: Ad is not ready. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
			
		}
	}
	
}
