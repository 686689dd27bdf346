/*
 * Declares a stats API whose loadPlayerStats call returns a pending result, and a result type that
 * exposes the loaded player stats.
 */
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats 
    {
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Result 
    {
        PlayerStats getPlayerStats();
    }
}
