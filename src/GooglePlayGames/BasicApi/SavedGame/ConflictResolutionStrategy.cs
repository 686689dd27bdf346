namespace GooglePlayGames.BasicApi.SavedGame
{
    /// What strategy to use to resolve conflicts.
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Resolve conflicts by using the saved game with the longest playtime.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Resolve conflicts by using the original version of the saved game.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Resolve conflicts by using the unmerged version of the saved game.
        /// </summary>
        UseUnmerged = 2,

        /// <summary>
        /// Require a user decision.
        /// </summary>
        UseManual = 3,

        /// <summary>
        /// Resolve conflicts by using the last known good version of the saved game.
        /// </summary>
        UseLastKnownGood = 4,

        /// <summary>
        /// Resolve conflicts by using the most recently saved game.
        /// </summary>
        UseMostRecentlySaved = 5,
    }
}
