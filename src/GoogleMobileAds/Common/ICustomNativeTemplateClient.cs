namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    // Defines the Custom Native Template ad client that serves a |CustomNativeTemplateAd|.
    //
    // Note: This class is reserved for future expansion or improvement of our SDK.
    // It should not be required for publishers to integrate the
    // AdMob Unity plugin. Publishers must not implement their own client based on
    // this interface otherwise the Google Mobile Ads SDK will not launch.
    public interface ICustomNativeTemplateClient
    {
        // Gets the Custom Native Template ad ID.
        string GetTemplateId();
        // Get the byte[] of the image asset referenced by key
        byte[] GetImageByteArray(string key);
        // Gets the list of template ad asset names.
        List<string> GetAvailableAssetNames();
        // Gets the asset of the given key as text.
        string GetText(string key);
        // Performs a click action on the named asset.
        void PerformClick(string assetName);
        // Records an impression with AdMob.
        void RecordImpression();
    }
}
