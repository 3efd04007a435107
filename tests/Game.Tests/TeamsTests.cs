// Teams: the game server's teams section as the game reaches it through its game-server client,
// against the game server's stand-in on a free loopback port.
using System;
using System.IO;
using Assets.Scripts.Core;
using Teams.Network;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TeamsTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "teams-tests-" + Guid.NewGuid().ToString("N"));
        private readonly GameServerStandIn.StandInGameServer _server = new GameServerStandIn.StandInGameServer();

        public TeamsTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", _server.Start());
        }

        public void Dispose()
        {
            _server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            EngineHost.Reset();
            EngineHost.SceneStarter = null;
            MainBootstrapper.IsInitialized = false;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        // Runs frames until the condition holds, giving the stand-in server up to 30 seconds to answer.
        private static void RunFramesUntil(Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < 30)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(5);
            }
        }

        private static TeamsGameServerInterface LogIn()
        {
            MonoSingleton<StorageController>.Instance.Load();
            bool loggedIn = false;
            GameServer.Instance.UpdateAccountData(() => loggedIn = true);
            RunFramesUntil(() => loggedIn);
            Assert.True(GameServer.Instance.IsOnline());
            return new TeamsGameServerInterface(GameServerAPI.Instance);
        }

        [Fact]
        public void ATeamCreatedIsFoundByItsIdAndNameAndADonationCountsInThePlayersTeam()
        {
            TeamsGameServerInterface teams = LogIn();

            GameServerResponse<TeamResponse> created = null;
            teams.CreateTeam(new CreateTeamData { teamName = "Rose Garden", description = "roses", avatarId = 2, teamType = 0, minMatch3Level = 5 }, x => created = x);
            RunFramesUntil(() => created != null);
            Assert.Equal(GameServerResponseStatus.Ok, created.status);

            TeamResponseData[] byName = null;
            teams.FindTeam(new FindTeamData { teamName = "rose" }, x => byName = x);
            RunFramesUntil(() => byName != null);
            TeamResponseData team = Assert.Single(byName);
            Assert.Equal("Rose Garden", team.teamName);
            Assert.Equal(5, team.minMatch3Level);
            Assert.Equal(1, team.membersCount);

            TeamResponseData[] byId = null;
            teams.FindTeam(new FindTeamData { teamName = "id:" + team.teamId }, x => byId = x);
            RunFramesUntil(() => byId != null);
            Assert.Equal(team.teamId, Assert.Single(byId).teamId);

            GameServerResponse<MyTeamResponse> donated = null;
            teams.Donate(new DonateData { donatedCoins = 40 }, x => donated = x);
            RunFramesUntil(() => donated != null);
            MyTeamResponse mine = donated.responseData.data;
            Assert.Equal(team.teamId, mine.teamId);
            Assert.Equal(40, mine.teamCoins);
            Assert.Equal(GameServer.Instance.Account.UserId, Assert.Single(mine.teamMembers).id.ToString());
        }
    }
}
