// Teams: the teams controller as the game hosts it (GameManager.Managers.TeamsController), reaching the
// game server's teams section through the game-server client, against the game server's stand-in on a
// free loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Assets.Scripts.Core;
using Newtonsoft.Json.Linq;
using Teams;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TeamsTests : IDisposable, ITeamsAnalytics
    {
        /// <summary>
        /// Each test gets its own data directory under the temp folder; the "N" format keeps the
        /// Guid to 32 hex digits with no hyphens.
        /// </summary>
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "teams-tests-" + Guid.NewGuid().ToString("N"));
        private readonly GameServerStandIn.StandInGameServer _server = new GameServerStandIn.StandInGameServer();
        private readonly string _url;
        /// <summary>
        /// Stays null until JoinTeam is reported, so a non-null value is the signal the join test
        /// waits for.
        /// </summary>
        private string _joinTrigger;

        public TeamsTests()
        {
            // Set before the engine is reset, so everything after it in the constructor already
            // sees this test's directory.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            // Forgetting the event handlers left by other tests keeps an earlier test's analytics
            // handler from receiving this test's calls.
            EngineHost.Reset();
            GameStartFixture.ForgetEventHandlers();
            _url = _server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", _url);
        }

        public void Dispose()
        {
            // Only the join test adds this instance as a handler, but every test removes it before
            // the engine is reset.
            EventManager.Instance.RemoveHandler(this);
            _server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            EngineHost.Reset();
            EngineHost.SceneStarter = null;
            // Cleared so that a later test's start runs the bootstrap again.
            MainBootstrapper.IsInitialized = false;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            // The directory may never have been made if nothing was saved, so its existence is
            // checked before the recursive delete.
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }

        /// <summary>
        /// Of the analytics calls, only JoinTeam records anything; the others do nothing here.
        /// </summary>
        public void CreateTeam(int teamType, int teamId, int league, int requiredLevel, int coinsSpent, int groupsWithFriendsCount, string triggerId) { }

        public void JoinTeam(int teamType, int teamId, int league, int teamLevel, int membersCount, int groupsWithFriednsCount, int friendsInGroup, string triggerId)
        {
            _joinTrigger = triggerId;
        }

        public void DisplayTeamInfo(int groupsWithFriendsCount) { }

        public void NoInternet() { }

        public void Statistics(List<PlayerRating.RatingItem> ratingItems, int rating, bool isAuto) { }

        // Runs frames until the condition holds, giving the stand-in server up to 30 seconds to answer.

        // Logs the player in and starts the teams controller, as the garden's load does.
        private static TeamsControllerExtended StartTeams()
        {
            // The saves are loaded first, so the login and the teams controller start from this
            // test's empty data directory.
            MonoSingleton<StorageController>.Instance.Load();
            bool loggedIn = false;
            // The callback comes back during later frames, so frames are run until it has set
            // loggedIn.
            GameServer.Instance.UpdateAccountData(() => loggedIn = true);
            GameStartFixture.RunFramesUntil(() => loggedIn);
            TeamsControllerExtended teams = GameManager.Managers.TeamsController;
            teams.Init();
            // Init's answer arrives asynchronously, so the test waits for the state to leave
            // Undefined; a new player must then be in NoTeam.
            GameStartFixture.RunFramesUntil(() => teams.MyTeamState != MyTeamState.Undefined);
            Assert.Equal(MyTeamState.NoTeam, teams.MyTeamState);
            return teams;
        }

        // Another player, straight to the server, makes an open team.
        private void AnotherPlayerCreates(string name)
        {
            var http = new HttpClient();
            var login = new HttpRequestMessage(HttpMethod.Post, _url + "v2/link.login");
            login.Headers.TryAddWithoutValidation("Authorization", "Device another");
            // The session id is read from data.sid in the login's JSON answer and sent below as
            // the "Session" authorization.
            string sid = (string)JObject.Parse(http.Send(login).Content.ReadAsStringAsync().Result)["data"]["sid"];
            var create = new HttpRequestMessage(HttpMethod.Post, _url + "v2/teams.create") { Content = new StringContent("{\"name\":\"" + name + "\",\"tt\":0}") };
            create.Headers.TryAddWithoutValidation("Authorization", "Session " + sid);
            Assert.Contains("\"ok\"", http.Send(create).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ATeamCreatedIsThePlayersTeam_FoundBySearch_AndDonationsRaiseItsLevel()
        {
            TeamsControllerExtended teams = StartTeams();
            bool created = false;
            // Subscribed before CreateTeam is called, so the event cannot fire unheard.
            teams.OnCreateTeam += () => created = true;

            teams.CreateTeam("Rose Garden", "roses", 1, TeamType.Open, 3);
            GameStartFixture.RunFramesUntil(() => created);

            Assert.Equal("Rose Garden", teams.CurrentTeam.Name);
            Assert.Equal(MyTeamState.InTeam, teams.MyTeamState);
            // Passes for any joined date short of int.MaxValue.
            Assert.True(teams.GetJoinedDate() < int.MaxValue);
            Assert.Equal(1, teams.CurrentTeam.Level);

            List<TeamItem> found = null;
            teams.SearchTeamsProvider.Search("rose", x => found = x);
            GameStartFixture.RunFramesUntil(() => found != null);
            // The lower-case query "rose" must find exactly one team, the one just created as
            // "Rose Garden".
            Assert.Equal(teams.CurrentTeam.Id, Assert.Single(found).Id);

            GameServerResponseStatus? donated = null;
            teams.DonateTeam(150, x => donated = x);
            // The status callback and the team's updated coin count can land in different frames,
            // so the test waits for both.
            GameStartFixture.RunFramesUntil(() => donated != null && teams.CurrentTeam.Coins == 150);
            Assert.Equal(GameServerResponseStatus.Ok, donated);
            // Donating 150 coins lifts the new team from level 1 to level 2.
            Assert.Equal(2, teams.CurrentTeam.Level);
        }

        [Fact]
        public void JoiningATeamOpenedWithoutATriggerReportsNone()
        {
            // The other team must exist before the controller starts, so that the list of
            // available teams contains it.
            AnotherPlayerCreates("Lilies");
            TeamsControllerExtended teams = StartTeams();
            EventManager.Instance.AddHandler(this);
            List<TeamItem> available = null;
            teams.AvailableTeamsProvider.Get(x => available = x);
            GameStartFixture.RunFramesUntil(() => available != null);

            teams.teamOpenedTriggerId = TeamsControllerExtended.AnalyticsPopupTriggerId.None;
            // Single also checks that the other player's team is the only one offered.
            Assert.True(teams.JoinRequest(Assert.Single(available)));
            GameStartFixture.RunFramesUntil(() => _joinTrigger != null);

            Assert.Equal("Lilies", teams.CurrentTeam.Name);
            Assert.Equal(2, teams.CurrentTeam.MembersCount);
            // The None trigger reaches the analytics as the string "none".
            Assert.Equal("none", _joinTrigger);
        }
    }
}
