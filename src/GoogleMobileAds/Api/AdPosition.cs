namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// Represents the position where an IAd will be positioned after it is shown.  Refer to
    /// design guidelines to determine the best position and animation for an IAd.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// IAds will be positioned on the top of the screen and span the width
        /// of the device or screen width, whichever is smaller.
        /// </summary>
        Top,

        /// <summary>
        /// IAds will be positioned on the bottom bottom and span the width
        /// of the device or screen width, whichever is smaller.
        /// </summary>
        Bottom,
    }
}
