using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for communication to various Google Mobile Ads native SDKs.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Server method for creating a native SDK interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Server method for loading a native SDK interstitial ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Server method for determining if an interstitial ad has been loaded and
        /// is ready to show.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Server method for showing an interstitial ad.
        /// </summary>
        void ShowInterstitial();
        
        /// <summary>
        /// Server method for destroying an interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
