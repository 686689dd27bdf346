namespace GooglePlayGames.BasicApi
{
    /// What the first item should be when showing a leaderboard.
    /// For TopScores, that's the top score.
    /// For PlayerCentered, it's the score nearest the player.
    public enum LeaderboardStart
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches neither member.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2,
    }
}
