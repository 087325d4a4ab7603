/*
 * Ad placement positions, the native ad template kind, and gender values used by the ads API.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }

    public enum NativeAdType
    {
        CustomTemplate,
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
