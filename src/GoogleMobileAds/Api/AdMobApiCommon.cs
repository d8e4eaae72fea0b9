namespace GoogleMobileAds.Api
{
    using GoogleMobileAds;
    using GoogleMobileAds.Common;

    // Describes a user's gender.
    public enum Gender
    {
        // The user's gender is unknown.
        Unknown,

        // The user is male.
        Male,

        // The user is female.
        Female,
    };

  }

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using GoogleMobileAds;

    // Interface for the Google Mobile Ads Plugin for Unity

    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Only creation takes the ad unit id; later calls act on that interstitial.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
        /// <summary>
        /// Lets callers check readiness before ShowInterstitial.
        /// </summary>
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}
