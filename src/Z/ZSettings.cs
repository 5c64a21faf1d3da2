/*
 * Holds three Admob ad unit ids as public fields, each returned unchanged by its getter. Callers
 * reach the instance through Singleton's Instance, so a field changed there is what later getter
 * calls return.
 */
using UnityEngine;

namespace Z
{
    /// <summary>
    /// The Admob ad unit ids that the ads code asks for.
    /// </summary>
    public class ZSettings : Singleton<ZSettings>
    {
        public string AdmobRewardedAdId = "ca-app-pub-3940256099942544/5224354917";
        public string AdmobInterstitialAdId = "ca-app-pub-3940256099942544/1033173712";
        public string AdmobBannerAdId = "ca-app-pub-3940256099942544/6300978111";

        public string GetAdmobRewadedAdId()
        {
            return AdmobRewardedAdId;
        }

        public string GetAdmobInterstitialAdId()
        {
            return AdmobInterstitialAdId;
        }

        public string GetAdmobBannerAdId()
        {
            return AdmobBannerAdId;
        }
    }
}
