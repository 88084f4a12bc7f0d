namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Defines methods that the plugin will use to communicate to native SDKs in order to
    /// manipulate interstitial ads at a lower level (<c>GoogleMobileAds.Api.Interstitial</c>).
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an interstitial ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns true if the interstitial has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial ad on screen.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys an interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
