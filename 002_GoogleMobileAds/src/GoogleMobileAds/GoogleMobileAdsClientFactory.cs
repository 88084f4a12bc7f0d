/*
 * Creates the Android banner and interstitial clients, each built around the listener it is given.
 * Callers get them back through the IGoogleMobileAds client interfaces and never name the Android
 * classes directly.
 */
#region

using GoogleMobileAds.Android;
using GoogleMobileAds.Common;

#endregion

namespace GoogleMobileAds {
    internal class GoogleMobileAdsClientFactory {
        #region Banner views

        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener) {
            return new AndroidBannerClient(listener);
        }

        #endregion

        #region Interstitial ads

        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(
            IAdListener listener) {
            return new AndroidInterstitialClient(listener);
        }

        #endregion
    }
}
