using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Defines the ad loading client that serves |AdLoader|.
    //
    // Note: This class is reserved for future expansion or improvement of our SDK.
    // It should not be required for publishers to integrate the
    // AdMob Unity plugin. Publishers must not implement their own client based on
    // this interface otherwise the Google Mobile Ads SDK will not launch.
    public interface IAdLoaderClient
    {
        // Raised when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        // Raised when a custom native ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Asks the client to load an ad.
        void LoadAd(AdRequest request);
    }
}
