namespace GoogleMobileAds.Common
{
    // Defines the mobile ads client that initializes the Mobile Ads SDK.
    //
    // Note: This class is reserved for future expansion or improvement of our SDK.
    // It should not be required for publishers to integrate the
    // AdMob Unity plugin. Publishers must not implement their own client based on
    // this interface otherwise the Google Mobile Ads SDK will not launch.
    public interface IMobileAdsClient
    {
        // Initializes the Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the application volume.
        void SetApplicationVolume(float volume);

        // Sets whether the app is muted.
        void SetApplicationMuted(bool muted);

        // Sets whether the app should pause on background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
