namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents values for specifying gender of user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknow gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female,
    }
}
