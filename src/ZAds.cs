using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The network that serves each kind of ad.
/// </summary>
public enum InterstitialAds { Admob }

public enum BannerAds { Admob }

/// <summary>
/// Single instance that keeps an interstitial loaded and a banner ready, and shows them on request.
/// </summary>
public class ZAds:Singleton<ZAds> {

	private InterstitialAd _InterstitialAd ;

	private BannerView _BannerView ;

	protected override void Init(){

		this.requestInterstitial ();

		this._BannerView = new BannerView (Z.ZSettings.Instance.GetAdmobBannerAdId (), AdSize.Banner, AdPosition.Bottom);
	}

	void requestInterstitial(){

		this._InterstitialAd = new InterstitialAd (Z.ZSettings.Instance.GetAdmobInterstitialAdId ());

		this._InterstitialAd.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInterstitailAd(InterstitialAds ad){

		if (ad == InterstitialAds.Admob && this._InterstitialAd.IsLoaded ()) {

			this._InterstitialAd.Show ();

			// Requests the next one right after showing, so another can be loading.
			this.requestInterstitial ();
		}
	}

	public void ShowBannerAd(BannerAds ad){

		if (ad == BannerAds.Admob) {

			this._BannerView.Show ();
		}
	}
}
