namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Admob Native Ad formats which currently influence the potential assets which can be retrieved.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Admob Native Custom Template format
        /// </summary>
        ///
        /// <remarks>
        /// Google Mobile Ads SDK will return the 
        /// assets that are specified in AdMob's UI under "Native Custom Template".
        /// </remarks>
        CustomTemplate = 0,
    }
}
