using GoogleMobileAds.Api;
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for communication to various Google Mobile Ads native SDKs.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Server method for creating a native SDK banner view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Server method for loading a native SDK banner ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Server method for displaying a native SDK banner ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Server method for hiding a native SDK banner ad.
        /// </summary>
        void HideBannerView();
        
        /// <summary>
        /// Server method for destroying a native SDK banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
