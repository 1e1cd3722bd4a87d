namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Listener for ad events.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Invoked when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Invoked when an ad request failed. The error code is either
        /// ERROR_CODE_INTERNAL_ERROR, ERROR_CODE_INVALID_REQUEST or
        /// ERROR_CODE_NETWORK_ERROR.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Invoked before an ad is opened.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Invoked before an ad closes.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Invoked when the user is about to return to the application after
        /// clicking on an ad.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Invoked when the user leaves the app to visit another app.
        /// </summary>
        void FireAdLeftApplication();
    }
}
