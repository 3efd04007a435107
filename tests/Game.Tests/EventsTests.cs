// The daily bonus and the tournaments. The daily bonus counts the days in a row that the player came
// back and gives the day's rewards into the saves; a missed day starts the count again and the last
// day of the series starts a new one. The place that the game server gives the player in a tournament
// picks the reward of the tournament's rewards settings (its own, else its type's default), and that
// reward lands in the saves; the rules of the places' ranges and of the tournament's state.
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

        // Three days: 10, 20 and 30 coins; the bonus opens from the first match-3 level.
        private const string DailyBonusData = "{\"Rewards\":[" +
            "{\"dayId\":1,\"rewards\":[{\"type\":0,\"amount\":10}]}," +
            "{\"dayId\":2,\"rewards\":[{\"type\":0,\"amount\":20}]}," +
            "{\"dayId\":3,\"rewards\":[{\"type\":0,\"amount\":30}]}]," +
            "\"ExtraRewards\":[],\"Assets\":[],\"ExtraRewardAssets\":[],\"maxDayCount\":3,\"minLevelToStart\":1}";

        private readonly GeneralSettings.Environment _environment;
        private readonly bool _localBonusSystem;

        public EventsTests()
        {
            CopyFolder(GameResources(), _resourcesDir);
            Directory.CreateDirectory(Path.Combine(_resourcesDir, "settings"));
            File.WriteAllText(Path.Combine(_resourcesDir, "settings", "events_tests_week.json"), WeekRewards);
            File.WriteAllText(Path.Combine(_resourcesDir, "settings", "DefaultDay.json"), DefaultDayRewards);
            Directory.CreateDirectory(Path.Combine(_resourcesDir, "base_ui"));
            File.WriteAllText(Path.Combine(_resourcesDir, "base_ui", "DailyBonusData.json"), DailyBonusData);
            // The daily bonus counts the days by the device's clock (the local bonus system of the
            // settings) rather than by the game server's.
            _environment = ResourceManager.GetGeneralSettings().environment;
            _localBonusSystem = ResourceManager.GetGameSettings().activateLocalBonusSystem;
            ResourceManager.GetGeneralSettings().environment = GeneralSettings.Environment.Development;
            ResourceManager.GetGameSettings().activateLocalBonusSystem = true;
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", _resourcesDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
        }

        public void Dispose()
        {
            ResourceManager.GetGeneralSettings().environment = _environment;
            ResourceManager.GetGameSettings().activateLocalBonusSystem = _localBonusSystem;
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

        private static DailyBonusController DailyBonus
        {
            get { return MonoSingleton<GameController>.Instance.DailyBonus; }
        }

        [Fact]
        public void TheNextDaysBonusGivesItsRewardsIntoTheSaves()
        {
            StorageController storage = MonoSingleton<StorageController>.Instance;
            storage.Progress.Match3Level = 1;
            DailyBonus.UpdateDailyBonus();
            Assert.Equal(1, DailyBonus.CurrentDay);

            storage.DailyBonus.LastDateUpdated -= DateTimeUtils.SECONDS_IN_DAY;
            DailyBonus.UpdateDailyBonus();
            Assert.Equal(2, DailyBonus.CurrentDay);

            int coins = storage.Progress.Coins;
            DailyBonus.RecieveReward(DailyBonus.CurrentDay);
            DailyBonus.UpdateRewardDate();

            EngineHost.Reset();
            Assert.Equal(coins + 20, MonoSingleton<StorageController>.Instance.Progress.Coins);
            Assert.Equal(2, DailyBonus.LastRewardDay);
            Assert.False(DailyBonus.IsIconAvailable);
        }

        [Fact]
        public void TheSameDayChangesNothingAndAMissedDayStartsTheSeriesAgain()
        {
            StorageController storage = MonoSingleton<StorageController>.Instance;
            storage.Progress.Match3Level = 1;
            DailyBonus.UpdateDailyBonus();
            storage.DailyBonus.LastDateUpdated -= DateTimeUtils.SECONDS_IN_DAY;
            DailyBonus.UpdateDailyBonus();
            DailyBonus.LastRewardDay = 2;

            DailyBonus.UpdateDailyBonus();
            Assert.Equal(2, DailyBonus.CurrentDay);

            storage.DailyBonus.LastDateUpdated -= 2 * DateTimeUtils.SECONDS_IN_DAY;
            DailyBonus.UpdateDailyBonus();
            Assert.Equal(1, DailyBonus.CurrentDay);
            Assert.Equal(0, DailyBonus.LastRewardDay);
            Assert.True(DailyBonus.IsIconAvailable);
        }

        [Fact]
        public void TheLastDayOfTheSeriesStartsANewOneAndTheCountStopsThere()
        {
            DailyBonus.CurrentDay = 5;
            Assert.Equal(3, DailyBonus.CurrentDay);

            DailyBonus.UpdateRewardDate();
            Assert.Equal(0, DailyBonus.CurrentDay);
            Assert.Equal(0, DailyBonus.LastRewardDay);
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
