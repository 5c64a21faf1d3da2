/*
 * Keeps one rewarded video ad preloaded through the shared RewardBasedVideoAd instance. Init
 * stores that instance and starts the first request, and each request reattaches the event
 * handlers. HandleAdLoaded raises isAdAvailable. show plays the ad only when that flag is set,
 * then clears it and requests the next ad at once. Load requests only when no ad is ready.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class AdmobRewardedIntertstitial:Singleton<AdmobRewardedIntertstitial>  {



	private RewardBasedVideoAd _RewardBasedVideoAd ;

	public bool isAdAvailable = false ;

	void Awake () {
		base.Awake ();

		Debug.Log ("[AdmobRewardedIntertstitial] Awake Called of: " + gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void Init(){

		Debug.Log ("[AdmobRewardedIntertstitial] Init Called of: " + gameObject.name);


		this._RewardBasedVideoAd = RewardBasedVideoAd.Instance ;


		this.requestVideoInterstitial ();
	}

	/// <summary>
	/// Builds a request marked for the simulator test device with the keyword "unity", reads the ad
	/// unit id from settings and starts loading that unit.
	/// </summary>
	void requestVideoInterstitial(){

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddKeyword("unity")
			.Build();
		// Request an interstitial ad.

		string ADMOB_ID = Z.ZSettings.Instance.GetAdmobRewadedAdId() ;

		this._RewardBasedVideoAd.LoadAd(request,ADMOB_ID);

		print ("[AdmobBanner]-> InstentiateBanner ()--ID:" + ADMOB_ID);

		// Handlers are removed before being added because this method runs again after show and
		// from Load. Without the removal each call would attach another copy, and every event
		// would be handled more than once. Removing a handler that is not attached does nothing.
		this._RewardBasedVideoAd.OnAdLoaded -= HandleAdLoaded;
		this._RewardBasedVideoAd.OnAdFailedToLoad -= HandleAdFailedToLoad;
		this._RewardBasedVideoAd.OnAdOpening -= HandleAdOpened;
		this._RewardBasedVideoAd.OnAdClosed -= HandleAdClosed;
		this._RewardBasedVideoAd.OnAdLeavingApplication -= HandleAdLeftApplication;
		this._RewardBasedVideoAd.OnAdLoaded += HandleAdLoaded;
		this._RewardBasedVideoAd.OnAdFailedToLoad += HandleAdFailedToLoad;
		this._RewardBasedVideoAd.OnAdOpening += HandleAdOpened;
		this._RewardBasedVideoAd.OnAdClosed += HandleAdClosed;
		this._RewardBasedVideoAd.OnAdLeavingApplication += HandleAdLeftApplication;


	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("[AdmobRewardedIntertstitial]->HandleAdLoaded event received.");

		// Set here, cleared once the video is shown; show() and Load() both check this flag.
		isAdAvailable = true ;
	}

	/// <summary>
	/// Leaves isAdAvailable false, so a later Load call starts a new request.
	/// </summary>
	public void HandleAdFailedToLoad(object sender, EventArgs args)
	{
		print("[AdmobRewardedIntertstitial]->HandleAdFailedToLoad event received.");
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("[AdmobRewardedIntertstitial]->HandleAdOpened event received.");
	}

	public void HandleAdClosing(object sender, EventArgs args)
	{
		print("[AdmobRewardedIntertstitial]->HandleAdClosing event received.");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("[AdmobRewardedIntertstitial]->HandleAdClosed event received.");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("[AdmobRewardedIntertstitial]->HandleAdLeftApplication event received.");
	}

	/// <summary>
	/// Does nothing when no ad has loaded. Otherwise it plays the ad, clears the flag and requests
	/// a replacement so a later call can find one ready.
	/// </summary>
	public void show(){

		if (isAdAvailable) {
		
			this._RewardBasedVideoAd.Show ();
			isAdAvailable = false ;

			this.requestVideoInterstitial ();
		}


	}

	/// <summary>
	/// Requests only while no ad is loaded, so calling it with an ad ready keeps that ad.
	/// </summary>
	public void Load(){
		

		if (isAdAvailable == false ) {

			
			this.requestVideoInterstitial ();
		}


	}




}
