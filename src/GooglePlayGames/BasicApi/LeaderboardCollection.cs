/*
 * Selects which leaderboard collection to use, public or social.
 */
namespace GooglePlayGames.BasicApi
{
#pragma warning disable 1591
    
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }
}
