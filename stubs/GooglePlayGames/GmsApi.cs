// Stand-in for the Google Play services Java bindings that the project's Com.Google.Android.Gms files
// name: the API client, pending results and statuses, and the player stats types. Nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }

    public interface PendingResult<R>
    {
    }

    public class Status
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
