namespace GoogleMobileAds.Common
{
    // Google Mobile Ads interface for initializing the Google Mobile Ads SDK.
    public interface IMobileAdsClient
    {
        // Initialises the Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the global application output volume level.
        //
        // volume App output volume must be between 0.0f (silence) and 1.0f (maximum).
        void SetApplicationVolume(float volume);

        // Sets the global mute state of the application.
        //
        // mute True to mute app output, false to resume sound.
        void SetApplicationMuted(bool muted);

        // Sets the iOS AppOpenAds pause behaviour.
        //
        // pause True to pause app audio and trigger app pausing behaviour.
        // False will invoke the default behaviour for iOS AppOpenAds.
        void SetiOSAppPauseOnBackground(bool pause);

    }
}
