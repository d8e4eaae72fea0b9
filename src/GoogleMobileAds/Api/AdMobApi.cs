namespace GoogleMobileAds.Api
{
    using GoogleMobileAds;
    using GoogleMobileAds.Common;

    // Defines banner positions for the Mobile Ads SDK's BannerView.
    public enum AdPosition
    {
        // Banner positioned at the top of the screen.
        Top,

        // Banner positioned at the bottom of the screen.
        Bottom,

        // Banner positioned at the top left of the screen.
        TopLeft,

        // Banner positioned at the top right of the screen.
        TopRight,

        // Banner positioned at the bottom left of the screen.
        BottomLeft,

        // Banner positioned at the bottom right of the screen.
        BottomRight,
    };
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using GoogleMobileAds;

    /// <summary>
    /// Only CreateBannerView takes the ad unit id, size and position; the other members take no
    /// view or ad unit, so they act on the view it creates.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, GoogleMobileAds.Api.AdPosition position);
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        /// <summary>
        /// DestroyBannerView takes no arguments, so it applies to the view made by
        /// CreateBannerView.
        /// </summary>
        void DestroyBannerView();
    }
}
