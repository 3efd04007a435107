/*
 * Stats contract that returns a pending player stats result for a client and a bool flag.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
}
