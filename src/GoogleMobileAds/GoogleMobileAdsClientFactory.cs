/*
 * Creates banner and interstitial ad clients, each bound to the given listener. Both methods
 * return the Android implementation unconditionally.
 */
using GoogleMobileAds.Common;
using GoogleMobileAds.Android;

namespace GoogleMobileAds
{
    internal class GoogleMobileAdsClientFactory
    {
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(
            IAdListener listener)
        {
            return new AndroidBannerClient(listener);
        }

        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(
            IAdListener listener)
        {
            return new AndroidInterstitialClient(listener);
        }
    }
}
