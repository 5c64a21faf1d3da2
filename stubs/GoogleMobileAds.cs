// Stand-in for the Google Mobile Ads SDK, an ad service: only what the scripts call. A load is answered
// on a later frame: an ad unit id loads, an empty one fails. Showing an ad names it on standard output.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		string id;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request, string adUnitId) => Engine.later.Add(() =>
		{
			id = adUnitId;
			if (string.IsNullOrEmpty(id)) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
			else OnAdLoaded?.Invoke(this, EventArgs.Empty);
		});

		public void Show()
		{
			Debug.Log("Ad shown: rewarded video " + id);
			OnAdOpening?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		readonly string id;
		bool loaded;
		public InterstitialAd(string adUnitId) => id = adUnitId;
		public void LoadAd(AdRequest request) => Engine.later.Add(() => loaded = !string.IsNullOrEmpty(id));
		public bool IsLoaded() => loaded;
		public void Show() => Debug.Log("Ad shown: interstitial " + id);
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class BannerView
	{
		readonly string id;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) => id = adUnitId;
		public void Show() => Debug.Log("Ad shown: banner " + id);
	}
}
