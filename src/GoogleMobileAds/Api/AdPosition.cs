/*
 * Lists the six screen anchor positions passed when a banner ad view is created.
 */
namespace GoogleMobileAds.Api
{
#pragma warning disable 1591

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    };

#pragma warning restore 1591
}
