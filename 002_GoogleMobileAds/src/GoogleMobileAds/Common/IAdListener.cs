namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines methods that map to the AdListener methods that the native Google Mobile Ads SDKs
    /// use to communicate with the plugin. These methods are used to fire
    /// <c>GoogleMobileAds.Api.AdListener</c> events.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Invoked when an app ad has loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Invoked when an app ad has failed to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Invoked when an app ad is opened.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Invoked before an app ad is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Invoked when an app ad is closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Invoked when an app ad left the application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
