/*
 * Each time this object is enabled, asks the shared ZAds singleton to show the configured
 * interstitial and banner ads.
 */
using UnityEngine;

public class AdsOnEnbale:MonoBehaviour {

	[SerializeField]
	public InterstitialAds _InterstitialAds ;

	[SerializeField]
	public BannerAds _BannerAds ;

	void OnEnable () {

		Singleton<ZAds>.Instance.ShowInterstitailAd(_InterstitialAds);

	
		Singleton<ZAds>.Instance.ShowBannerAd(_BannerAds);

	}


}
