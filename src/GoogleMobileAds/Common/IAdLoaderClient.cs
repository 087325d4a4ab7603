using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Google Mobile Ads interface for loading ad's from the internet.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised on load failure. A successful load arrives through OnCustomNativeTemplateAdLoaded
        /// instead.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        // Loads a new ad
        //
        // request: AdRequest object with parameters like keywords and targeting.
        void LoadAd(AdRequest request);
    }
}
