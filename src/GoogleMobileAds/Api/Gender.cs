namespace GoogleMobileAds.Api
{
    /// <summary>
    /// User gender identification.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default Gender value means unspecified.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
