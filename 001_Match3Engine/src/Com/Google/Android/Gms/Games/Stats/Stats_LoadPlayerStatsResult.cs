/*
 * Result type that also carries the loaded player stats.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
        PlayerStats getPlayerStats();
    }
}
