// Stand-in for the Google Mobile Ads (AdMob) plug-in: a banner that logs and keeps its
// loaded and shown state. No ad service is reached.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		public bool isLoaded, isShown;
		string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("[AdMob] banner created " + adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			isLoaded = true;
			Debug.Log("[AdMob] banner loaded " + adUnitId);
		}

		public void Show()
		{
			isShown = true;
			Debug.Log("[AdMob] banner shown");
		}

		public void Hide()
		{
			isShown = false;
			Debug.Log("[AdMob] banner hidden");
		}
	}

	public class InterstitialAd
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}
}
