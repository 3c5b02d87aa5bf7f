namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Admob Ad position for your banner view on screen.  
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Explicit values keep each position's integer stable if members are reordered.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6,
    }
}
