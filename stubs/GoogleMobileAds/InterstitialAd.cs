// Plain stand-in for the Google Mobile Ads SDK's interstitial API: the real SDK and its ad
// service can't be had here. Written from AdsControl's calls; it hands every call to the client
// that the game's own GoogleMobileAdsClientFactory builds.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd : IAdListener
    {
        private IGoogleMobileAdsInterstitialClient client;

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        public void Show()
        {
            client.ShowInterstitial();
        }

        public void Destroy()
        {
            client.DestroyInterstitial();
        }

        void IAdListener.FireAdLoaded() { }
        void IAdListener.FireAdFailedToLoad(string message) { }
        void IAdListener.FireAdOpened() { }
        void IAdListener.FireAdClosing() { }
        void IAdListener.FireAdLeftApplication() { }

        void IAdListener.FireAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed(this, EventArgs.Empty);
            }
        }
    }
}
