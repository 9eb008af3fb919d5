using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Outcomes of loading arrive through the two events below.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Event raised when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event raised when a custom native template ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Returns nothing, so callers learn the outcome from the events.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
