// Plain stand-in for the Google Mobile Ads SDK's Android clients and the ad service behind them,
// which can't be had here: an ad loads at once, and a shown interstitial is closed by the player
// at once.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        private IAdListener listener;
        private string adUnitId;
        private bool loaded;

        public AndroidInterstitialClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            listener.FireAdLoaded();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            if (loaded)
            {
                loaded = false;
                Debug.Log("Interstitial ad shown: " + adUnitId);
                listener.FireAdOpened();
                listener.FireAdClosed();
            }
        }

        public void DestroyInterstitial()
        {
            loaded = false;
        }
    }

    internal class AndroidBannerClient : IGoogleMobileAdsBannerClient
    {
        private IAdListener listener;

        public AndroidBannerClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            listener.FireAdLoaded();
        }

        public void ShowBannerView() { }

        public void HideBannerView() { }

        public void DestroyBannerView() { }
    }
}
