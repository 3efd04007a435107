/*
 * The teams section of the game server: create a team, search teams by name (or "id:N"), fetch the
 * player's team, join an open team or ask to join one, and donate coins. Each call posts with the
 * player's session; a call that gets no answer hands on a WWWError status.
 */
using System;

namespace Teams.Network
{
    public class TeamsGameServerInterface : BaseGameServerInterface
    {
        public const string CREATE = "teams.create";
        public const string FIND = "teams.find";
        public const string MY_TEAM = "teams.my";
        public const string JOIN = "teams.join";
        public const string REQUEST = "teams.request";
        public const string DONATE = "teams.donate";

        public TeamsGameServerInterface(GameServerAPI api) : base(api)
        {
        }

        public void CreateTeam(CreateTeamData data, Action<GameServerResponse<TeamResponse>> callback)
        {
            var request = new CreateTeamRequest { path = CREATE, postData = data, callback = x => callback(x) };
            DebugRequest("Create team", request);
            API.Post(request, CurrentCredentials, GameServerAuthType.Session);
        }

        /// <summary>
        /// Hands on the teams found, or null when the call failed.
        /// </summary>
        public void FindTeam(FindTeamData data, Action<TeamResponseData[]> callback)
        {
            var request = new GameServerPostRequest<FindTeamData, TeamResponseData[]>
            {
                path = FIND,
                postData = data,
                callback = x => OnResponse(x, callback)
            };
            DebugRequest("Find team", request);
            API.Post(request, CurrentCredentials, GameServerAuthType.Session);
        }

        public void GetMyTeam(Action<GameServerResponse<MyTeamResponse>> callback)
        {
            var request = new MyTeamRequest { path = MY_TEAM, callback = x => callback(x) };
            DebugRequest("My team", request);
            API.Post(request, CurrentCredentials, GameServerAuthType.Session);
        }

        public void JoinTeam(int teamId, Action<GameServerResponse<bool>> callback)
        {
            PostTeam(JOIN, teamId, callback);
        }

        public void RequestTeam(int teamId, Action<GameServerResponse<bool>> callback)
        {
            PostTeam(REQUEST, teamId, callback);
        }

        public void Donate(DonateData data, Action<GameServerResponse<MyTeamResponse>> callback)
        {
            var request = new DonateTeamRequest { path = DONATE, postData = data, callback = x => callback(x) };
            DebugRequest("Donate", request);
            API.Post(request, CurrentCredentials, GameServerAuthType.Session);
        }

        private void PostTeam(string path, int teamId, Action<GameServerResponse<bool>> callback)
        {
            var request = new GameServerPostRequest<TeamRequestData, bool>
            {
                path = path,
                postData = new TeamRequestData { teamId = teamId },
                callback = x => callback(x)
            };
            DebugRequest(path, request);
            API.Post(request, CurrentCredentials, GameServerAuthType.Session);
        }
    }
}
