/*
 * Client for the tournament endpoints of the game server. Each method builds a
 * GameServerPostRequest from a path, a post body and a response callback, logs it through
 * DebugRequest, then posts it with session authentication. Every method except Finish first checks
 * for a session. Without one, it calls the callback with null right away and sends nothing, so a
 * null result can mean no session as well as a failed or empty response. Those same methods pass
 * responses through the base OnResponse before they reach the caller.
 */
using System.Collections.Generic;
using M3Tournaments;

public class M3TournamentsGameServerInterface : BaseGameServerInterface
{
    public M3TournamentsGameServerInterface(GameServerAPI api) : base(api)
    {}

    public void GetLeaderboardsData(M3TournamentLeaderboardRD rd, 
        System.Action<List<M3TournamentLeaderboard>> callback)
    {
        // A null result with no request sent keeps callers on one callback path when the user is
        // not signed in.
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            EventHelper.SafeCall(callback, null);
            return;
        }
        
        // The path picks the server endpoint, and the second generic argument is the type the
        // response is read into.
        var request = new GameServerPostRequest<M3TournamentLeaderboardRD, List<M3TournamentLeaderboard>>
        {
            path = "tournament.lb",
            postData = rd,
            callback = x => OnResponse(x, callback)
        };
        DebugRequest("Get leaderboard data ", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }

    public void GetLeaderboardData(M3TournamentLeaderboardByKeyRD rd, 
        System.Action<M3TournamentLeaderboard> callback)
    {
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            EventHelper.SafeCall(callback, null);
            return;
        }
        
        var request = new GameServerPostRequest<M3TournamentLeaderboardByKeyRD, M3TournamentLeaderboard>
        {
            path = "tournament.lb-by-key",
            postData = rd,
            callback = x => OnResponse(x, callback)
        };
        DebugRequest("Get leaderboard data ", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }

    /// <summary>
    /// Sends several scored values in one request and receives the resulting tournament states,
    /// ready for M3Tournament.UpdateState.
    /// </summary>
    public void AddScoreData(TournamentMultiScoreRD data, System.Action<List<M3TournamentDTO>> callback)
    {
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            EventHelper.SafeCall(callback, null);
            return;
        }
        
        var request = new GameServerPostRequest<TournamentMultiScoreRD, List<M3TournamentDTO>>
        {
            path = "tournament.score_v2",
            postData = data,
            callback = x=>OnResponse(x, callback)
        };
        DebugRequest("Post score data ", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }
    
    /// <summary>
    /// Unlike the other methods, this one has no session check and hands the caller the whole
    /// GameServerResponse instead of routing it through OnResponse, so the caller must inspect the
    /// response itself.
    /// </summary>
    public void Finish(M3TournamentFinishRD rd, 
        System.Action<GameServerResponse<M3TournamentDTO>> callback)
    {
        var request = new GameServerPostRequest<M3TournamentFinishRD, M3TournamentDTO>
        {
            path = "tournament.finish",
            postData = rd,
            callback = x=>callback(x)
        };
        DebugRequest("Finish ", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }

    public void GetTournamentsListV2( 
        System.Action<List<M3TournamentDTO>> callback)
    {
        if (!CurrentCredentials.IsAuthorized(GameServerAuthType.Session))
        {
            EventHelper.SafeCall(callback, null);
            return;
        }
        
        var request = new GameServerPostRequest<M3TournamentListV2RD, List<M3TournamentDTO>>
        {
            path = "tournament.list_v2",
            postData = new M3TournamentListV2RD {isJoinByScore = true},
            callback = x=>OnResponse(x, callback)
        };
        DebugRequest("Get tournaments list ", request);
        API.Post(request, CurrentCredentials, GameServerAuthType.Session);
    }
}
