using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Interface for custom native templates received from ad requests.
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID that was received with the custom native template ad
        // response.
        string GetTemplateId();

        /// <summary>
        /// Get the image asset for the given asset key as raw bytes.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Names returned here serve as keys for GetText and GetImageByteArray.
        /// </summary>
        List<string> GetAvailableAssetNames();

        // Get the string asset for the given asset key.
        string GetText(string key);

        // Call when a custom native template ad is clicked.
        void PerformClick(string assetName);

        // Call when a custom native template ad is viewed.
        void RecordImpression();
    }
}
