using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Google Mobile Ads interface for loading custom native template ad's.
    public interface ICustomNativeTemplateClient
    {
        // Gets the template id of an ad.
        string GetTemplateId();

        // Gets the image asset as a byte array from an ad.
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Lists the asset keys that can be passed to GetText and GetImageByteArray.
        /// </summary>
        List<string> GetAvailableAssetNames();

        // Gets the text asset from an ad.
        string GetText(string key);

        // Performs a click on an ad.
        void PerformClick(string assetName);

        // Records an impression manually in case the 3p view didn't handle it.
        void RecordImpression();
    }
}
