// The tournaments: the place that the game server gives the player in a tournament picks the reward
// of the tournament's rewards settings (its own, else its type's default), and that reward lands in
// the saves; the rules of the places' ranges and of the tournament's state.
using System;
using System.IO;
using Assets.Scripts.Core;
using M3Tournaments;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EventsTests : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "events-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _resourcesDir = Path.Combine(Path.GetTempPath(), "events-resources-" + Guid.NewGuid().ToString("N"));

        // The week's own rewards: places 1 to 3 win 500 coins, 4 to 10 win 100; the default of the
        // day's tournaments: place 1 wins 50.
        private const string WeekRewards = "{\"rewards\":[" +
            "{\"minPosition\":1,\"maxPosition\":3,\"rewards\":[{\"type\":0,\"amount\":500}]}," +
            "{\"minPosition\":4,\"maxPosition\":10,\"rewards\":[{\"type\":0,\"amount\":100}]}]}";

        private const string DefaultDayRewards = "{\"rewards\":[" +
            "{\"minPosition\":1,\"maxPosition\":1,\"rewards\":[{\"type\":0,\"amount\":50}]}]}";

        public EventsTests()
        {
            CopyFolder(GameResources(), _resourcesDir);
            Directory.CreateDirectory(Path.Combine(_resourcesDir, "settings"));
            File.WriteAllText(Path.Combine(_resourcesDir, "settings", "events_tests_week.json"), WeekRewards);
            File.WriteAllText(Path.Combine(_resourcesDir, "settings", "DefaultDay.json"), DefaultDayRewards);
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", _resourcesDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", null);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
            if (Directory.Exists(_resourcesDir)) Directory.Delete(_resourcesDir, true);
        }

        // The game's Resources folder, beside Game.csproj.
        private static string GameResources()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "Resources");
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static M3TournamentDTO State(int position)
        {
            return new M3TournamentDTO { m3TourId = "t-1", status = M3TournamentStatus.End, position = position, score = 120, endTime = 1000 };
        }

        [Fact]
        public void ATournamentsPlaceGivesItsRewardIntoTheSaves()
        {
            var tournament = new M3Tournament(M3TournamentType.Week) { assetId = "events_tests_week" };
            Assert.True(tournament.UpdateState(State(2)));

            RewardsList rewards = tournament.GetRewardList();
            int coins = MonoSingleton<StorageController>.Instance.Progress.Coins;
            rewards.ReceiveAllRewards();
            MonoSingleton<StorageController>.Instance.SaveAll(force: true);

            EngineHost.Reset();
            Assert.Equal(coins + 500, MonoSingleton<StorageController>.Instance.Progress.Coins);
        }

        [Fact]
        public void ThePlacesRangesHoldTheirEndsAndAPlaceOutsideThemWinsNothing()
        {
            var tournament = new M3Tournament(M3TournamentType.Week) { assetId = "events_tests_week" };
            tournament.UpdateState(State(3));

            Assert.Equal(500, tournament.GetRewardList().GetCoinsValue());
            Assert.Equal(100, new RewardsList(tournament.GetM3Reward(4).rewards).GetCoinsValue());
            Assert.Equal(100, new RewardsList(tournament.GetM3Reward(10).rewards).GetCoinsValue());
            Assert.Null(tournament.GetM3Reward(11));

            tournament.UpdateState(State(11));
            Assert.Null(tournament.GetRewardList());
        }

        [Fact]
        public void ATournamentWithoutRewardsOfItsOwnTakesItsTypesDefault()
        {
            var tournament = new M3Tournament(M3TournamentType.Day) { assetId = "no_such_rewards" };
            tournament.UpdateState(State(1));

            Assert.Equal(50, tournament.GetRewardList().GetCoinsValue());
        }

        [Fact]
        public void AStateTellsWhetherItChangedAndANewEndTimeMakesTheTournamentCurrentAgain()
        {
            var tournament = new M3Tournament(M3TournamentType.Week) { assetId = "events_tests_week" };
            Assert.True(tournament.UpdateState(State(5)));
            Assert.False(tournament.UpdateState(State(5)));

            tournament.IsExpired = true;
            M3TournamentDTO next = State(5);
            next.endTime = 2000;
            Assert.True(tournament.UpdateState(next));
            Assert.False(tournament.IsExpired);
            Assert.Equal(2000, tournament.EndTournamentTime);
        }
    }
}
