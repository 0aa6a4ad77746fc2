namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents the positioning on the screen for GoogleMobileAds.Api.BannerView GoogleMobileAds.Api.InterstitialAd.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// These values are passed to the native ad SDK, so they must keep their numbers.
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
