namespace GooglePlayGames.BasicApi
{
    
    /// <summary>
    /// The known levels 0 to 3 rise in order of resolution. Unknown is -1, so it sorts below them.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// Specifies that the video was created with standard definition 480p.
        SD = 0,

        /// Specifies that the video was created with standard definition 720p.
        HD = 1,

        /// Specifies that the video was created with standard definition 1080p.
        XHD = 2,

        /// Specifies that the video was created with standard definition 1440p.
        FullHD = 3,

        /// Specifies that the video quality level is unknown.
        Unknown = -1
    }
}
