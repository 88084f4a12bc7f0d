namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines an enumeration for banner ad positions.
    /// </summary>
    /// <remarks>
    /// Note that you can specify a banner view position using
    /// <c>GoogleMobileAds.Api.BannerView.BannerView(GoogleMobileAds.Api.AdSize,
    /// GoogleMobileAds.Api.AdPosition)</c>. <see href="//developers.google.com/admob/unity/banner">
    /// This guide</see> provides additional background information.
    /// </remarks>
    public enum AdPosition
    {
        /// <summary>
        /// Identifies a position at the top of the screen and horizontally centered width-wise.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Identifies a position at the bottom of the screen and horizontally centered width-wise.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Identifies a position at the upper left of the screen, anchored to the top left.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Identifies a position at the top right of the screen, anchored to the top right.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Identifies a position at the bottom left of the screen, anchored to the bottom left.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Identifies a position at the bottom right of the screen, anchored to the bottom
        /// right.
        /// </summary>
        BottomRight = 5,
    }
}
