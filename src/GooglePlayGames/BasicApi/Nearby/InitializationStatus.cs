namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Status indicating whether the <code>INearbyConnectionClient</code> has been initialized
    /// successfully.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// The initialization was successful and the library is ready for use.
        /// </summary>
        Success = 0,

        /// <summary>
        /// There is a new version of the Google Play services available, send the user to the market
        /// to upgrade the version, it is required to do so before using the library.
        /// </summary>
        VersionUpdateRequired = 1,

        /// <summary>
        /// there has been an internal error during the initialization,
        /// please contact the developers.
        /// </summary>
        InternalError = 2
    }
}
