namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Defines methods that the plugin will use to communicate to native SDKs in order to
    /// manipulate banner ads at a lower-level (<c>GoogleMobileAds.Api.BannerView</c>).
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view.
        /// </summary>
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        /// <summary>
        /// Loads a banner ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner ad on screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
