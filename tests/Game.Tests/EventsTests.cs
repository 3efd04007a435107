// The game's events: the daily bonus and the tournaments' rewards, the special events' parts and the battle
// pass.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using M3Tournaments;
using SpecialEvents.BattlePass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The daily bonus and the tournaments. The daily bonus counts the days in a row that the player came back
    // and gives the day's rewards into the saves; a missed day starts the count again and the last day of the
    // series starts a new one. The place that the game server gives the player in a tournament picks the
    // reward of the tournament's rewards settings (its own, else its type's default), and that reward lands
    // in the saves; the rules of the places' ranges and of the tournament's state.
    public class EventsTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folders under the system's temp path, named with a new GUID,
        /// since xUnit builds a new instance of the class for every test; Dispose deletes both.
        /// </summary>
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "events-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _resourcesDir = Path.Combine(Path.GetTempPath(), "events-resources-" + Guid.NewGuid().ToString("N"));

        // The week's own rewards: places 1 to 3 win 500 coins, 4 to 10 win 100; the default of the
        // day's tournaments: place 1 wins 50.
        private const string WeekRewards = "{\"rewards\":[" +
            "{\"minPosition\":1,\"maxPosition\":3,\"rewards\":[{\"type\":0,\"amount\":500}]}," +
            "{\"minPosition\":4,\"maxPosition\":10,\"rewards\":[{\"type\":0,\"amount\":100}]}]}";

        /// <summary>
        /// Written as settings/DefaultDay.json next to the week's file; a day tournament whose own
        /// rewards are not found falls back on it, as the default-reward test shows with place 1
        /// winning 50.
        /// </summary>
        private const string DefaultDayRewards = "{\"rewards\":[" +
            "{\"minPosition\":1,\"maxPosition\":1,\"rewards\":[{\"type\":0,\"amount\":50}]}]}";

        // Three days: 10, 20 and 30 coins; the bonus opens from the first match-3 level.
        private const string DailyBonusData = "{\"Rewards\":[" +
            "{\"dayId\":1,\"rewards\":[{\"type\":0,\"amount\":10}]}," +
            "{\"dayId\":2,\"rewards\":[{\"type\":0,\"amount\":20}]}," +
            "{\"dayId\":3,\"rewards\":[{\"type\":0,\"amount\":30}]}]," +
            "\"ExtraRewards\":[],\"Assets\":[],\"ExtraRewardAssets\":[],\"maxDayCount\":3,\"minLevelToStart\":1}";

        /// <summary>
        /// The two settings values are changed on shared settings objects, so their values from
        /// before each test are kept here and written back in Dispose.
        /// </summary>
        private readonly GeneralSettings.Environment _environment;
        private readonly bool _localBonusSystem;

        /// <summary>
        /// The resources are copied first and the three JSON files written into the copy, replacing
        /// any copied file of the same name, so the game's own Resources folder is left as it is.
        /// </summary>
        public EventsTests()
        {
            CopyFolder(GameResources(), _resourcesDir);
            Directory.CreateDirectory(Path.Combine(_resourcesDir, "settings"));
            // The week tournaments in these tests take assetId "events_tests_week", which names
            // this file.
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
            // EngineHost.Reset comes last, after the settings are changed and both directory
            // variables are set.
            Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", _resourcesDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
            EngineHost.Reset();
        }

        /// <summary>
        /// Settings are restored and the engine reset before the variables are cleared and the
        /// folders, with all they hold, are deleted.
        /// </summary>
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
            // Climbs from the test's output folder to the first parent that holds Game.csproj; if
            // none up to the root does, Parent turns null and the next check throws
            // NullReferenceException.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "Resources");
        }

        /// <summary>
        /// Copies the files and then each subfolder by recursion; File.Copy is called without
        /// overwrite, so an existing file in the target would throw, which a fresh GUID-named
        /// folder does not hold.
        /// </summary>
        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        /// <summary>
        /// Read through the GameController singleton on each use, so after EngineHost.Reset it
        /// reaches the controller held then rather than one kept from before.
        /// </summary>
        private static DailyBonusController DailyBonus
        {
            get { return MonoSingleton<GameController>.Instance.DailyBonus; }
        }

        [Fact]
        public void TheNextDaysBonusGivesItsRewardsIntoTheSaves()
        {
            StorageController storage = MonoSingleton<StorageController>.Instance;
            // Level 1 meets the bonus data's minLevelToStart of 1; the first update then counts
            // day 1.
            storage.Progress.Match3Level = 1;
            DailyBonus.UpdateDailyBonus();
            Assert.Equal(1, DailyBonus.CurrentDay);

            // Moving the last update back by one day's seconds makes the next update see the
            // following day, so the count goes to day 2.
            storage.DailyBonus.LastDateUpdated -= DateTimeUtils.SECONDS_IN_DAY;
            DailyBonus.UpdateDailyBonus();
            Assert.Equal(2, DailyBonus.CurrentDay);

            int coins = storage.Progress.Coins;
            // Day 2 of the data gives 20 coins; after UpdateRewardDate the reloaded state holds
            // LastRewardDay 2 and no icon.
            DailyBonus.RecieveReward(DailyBonus.CurrentDay);
            DailyBonus.UpdateRewardDate();

            // The reset reloads the game, so the asserts read what reached the saves, not the
            // objects kept in memory.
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
            // Day 2's reward is marked taken before the same-day update, which must leave the day
            // at 2.
            DailyBonus.LastRewardDay = 2;

            DailyBonus.UpdateDailyBonus();
            Assert.Equal(2, DailyBonus.CurrentDay);

            // Two days back leaves one day with no visit: the series starts again at day 1 with no
            // reward taken, and the icon shows again.
            storage.DailyBonus.LastDateUpdated -= 2 * DateTimeUtils.SECONDS_IN_DAY;
            DailyBonus.UpdateDailyBonus();
            Assert.Equal(1, DailyBonus.CurrentDay);
            Assert.Equal(0, DailyBonus.LastRewardDay);
            Assert.True(DailyBonus.IsIconAvailable);
        }

        [Fact]
        public void TheLastDayOfTheSeriesStartsANewOneAndTheCountStopsThere()
        {
            // Setting day 5 with maxDayCount 3 reads back as 3: the day is held to the series'
            // length.
            DailyBonus.CurrentDay = 5;
            Assert.Equal(3, DailyBonus.CurrentDay);

            // Updating the reward date on the last day starts a new series, back at day 0 with no
            // reward taken.
            DailyBonus.UpdateRewardDate();
            Assert.Equal(0, DailyBonus.CurrentDay);
            Assert.Equal(0, DailyBonus.LastRewardDay);
        }

        /// <summary>
        /// An ended tournament's state in which only the place varies; equal places give equal
        /// states, which the change test relies on.
        /// </summary>
        private static M3TournamentDTO State(int position)
        {
            return new M3TournamentDTO { m3TourId = "t-1", status = M3TournamentStatus.End, position = position, score = 120, endTime = 1000 };
        }

        [Fact]
        public void ATournamentsPlaceGivesItsRewardIntoTheSaves()
        {
            var tournament = new M3Tournament(M3TournamentType.Week) { assetId = "events_tests_week" };
            // The first state is a change; place 2 falls in the 1-to-3 range, so 500 coins are
            // given and, after the forced save and the reset, read back from the saves.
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
            // Place 3, the top of the first range, wins 500; places 4 and 10, both ends of the
            // second, win 100; place 11, past every range, has no reward, and a state at place 11
            // leaves the tournament with no reward list at all.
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
            // No settings file is written for "no_such_rewards", so the day type's default gives
            // place 1 its 50 coins.
            var tournament = new M3Tournament(M3TournamentType.Day) { assetId = "no_such_rewards" };
            tournament.UpdateState(State(1));

            Assert.Equal(50, tournament.GetRewardList().GetCoinsValue());
        }

        [Fact]
        public void AStateTellsWhetherItChangedAndANewEndTimeMakesTheTournamentCurrentAgain()
        {
            var tournament = new M3Tournament(M3TournamentType.Week) { assetId = "events_tests_week" };
            // Place 5 twice: the first update reports a change, the second, equal in every field,
            // reports none.
            Assert.True(tournament.UpdateState(State(5)));
            Assert.False(tournament.UpdateState(State(5)));

            // A tournament marked expired that gets a later end time, 2000 against 1000, reports a
            // change, is no longer expired and takes 2000 as its end.
            tournament.IsExpired = true;
            M3TournamentDTO next = State(5);
            next.endTime = 2000;
            Assert.True(tournament.UpdateState(next));
            Assert.False(tournament.IsExpired);
            Assert.Equal(2000, tournament.EndTournamentTime);
        }
    }

    // The special events' parts written from their callers, run in a started game as the events controller
    // runs them: the line event moves on with each level won and pays each check point's reward once, then is
    // no longer available; the chest for N levels is won after N levels and paid once; the modificator
    // multiplies for its time and comes back from the event's own save.
    public class EventPartsTests : GameStartFixture
    {
        public EventPartsTests()
        {
            StartInGarden();
        }

        /// <summary>
        /// Sets an instance field, public or not, by name; a private field declared in a base class
        /// is not visible through the derived type, so the loop climbs BaseType until a type
        /// declares it. A name no type declares ends with type null and a NullReferenceException.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            System.Type type = target.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null) type = type.BaseType;
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>
        /// A reward pack built outside any asset, holding one coins reward of the given amount.
        /// </summary>
        private static SimpleRewardPack Coins(int amount)
        {
            SimpleRewardPack pack = ScriptableObject.CreateInstance<SimpleRewardPack>();
            pack.rewardsData = new List<RewardData> { new RewardData { type = RewardType.Coins, amount = amount } };
            return pack;
        }

        /// <summary>
        /// Builds the event item in memory with the given parts; Init runs after the parts are in,
        /// and the server-settings flag is raised before StartEvent.
        /// </summary>
        private static T StartedEvent<T>(string id, params EventPart[] parts) where T : SpecialEventItem
        {
            T item = ScriptableObject.CreateInstance<T>();
            item.id = id;
            item.parts.AddRange(parts);
            item.Init();
            item.ServerSettingsLoaded = true;
            item.StartEvent();
            return item;
        }

        private static void WinLevel(SpecialEventItem item)
        {
            // A bare LevelCompleted game event with no other field set stands for a level won.
            item.OnGameEvent(new GameEventArgs { eventType = GameEventType.LevelCompleted });
        }

        [Fact]
        public void TheLineEventPaysEachCheckPointOnceAndEndsWithTheLast()
        {
            LineEventPart part = ScriptableObject.CreateInstance<LineEventPart>();
            // Check points at levels 1 and 3 pay 20 and 50 coins; the fields are set by
            // reflection, as no asset holds them here.
            SetField(part, "_checkPoints", new[] { 1, 3 });
            SetField(part, "_rewards", new BaseRewardPack[] { Coins(20), Coins(50) });
            LineEventItem item = StartedEvent<LineEventItem>("line_tests", part);
            GameController game = MonoSingleton<GameController>.Instance;
            Assert.True(item.IsAvailable());
            Assert.Null(part.GetPendingReward());

            WinLevel(item);
            Assert.Equal(1, part.ProgressLevels);
            Assert.Equal(20, part.GetPendingReward().rewardsList.GetCoinsValue());
            int coins = game.GetCoins();
            // Taking the pending reward twice pays the 20 once, and afterwards nothing is pending.
            part.TakePendingReward();
            part.TakePendingReward();
            Assert.Equal(coins + 20, game.GetCoins());
            Assert.Null(part.GetPendingReward());

            // Level 2 is no check point, so nothing is pending; level 3 brings the 50, making 70
            // in all, and completes the part, after which the event is not available.
            WinLevel(item);
            Assert.Null(part.GetPendingReward());
            WinLevel(item);
            part.TakePendingReward();
            Assert.Equal(coins + 70, game.GetCoins());
            Assert.True(part.IsCompleted());
            Assert.False(item.IsAvailable());

            // The progress and the rewards taken come back from the event's save.
            SpecialEventSaveItem save = new SpecialEventSaveItem("line_tests");
            // UpdateData writes the event into the save; the restored part gets the same check
            // points before ApplyData gives it back progress 3 and completion.
            item.UpdateData(save);
            LineEventPart restored = ScriptableObject.CreateInstance<LineEventPart>();
            SetField(restored, "_checkPoints", new[] { 1, 3 });
            restored.ApplyData(save);
            Assert.Equal(3, restored.ProgressLevels);
            Assert.True(restored.IsCompleted());
        }

        [Fact]
        public void TheChestForNLevelsIsWonAfterNLevelsAndPaidOnce()
        {
            RewardForNLevelsPart part = ScriptableObject.CreateInstance<RewardForNLevelsPart>();
            part.levelCount = 2;
            SetField(part, "_rewardPack", Coins(40));
            SpecialEventItem item = StartedEvent<SpecialEventItem>("chest_tests", part);
            GameController game = MonoSingleton<GameController>.Instance;

            WinLevel(item);
            // After one win CheckProgress is still true; after three, the progress stops at 2 and
            // CheckProgress turns false, the chest won.
            Assert.True(part.CheckProgress());
            WinLevel(item);
            WinLevel(item);
            Assert.Equal(2, part.Progress);
            Assert.False(part.CheckProgress());

            int coins = game.GetCoins();
            Assert.Equal(40, part.GetRewardsList().GetCoinsValue());
            // The second TakeReward pays nothing more.
            part.TakeReward();
            part.TakeReward();
            Assert.Equal(coins + 40, game.GetCoins());

            SpecialEventSaveItem save = new SpecialEventSaveItem("chest_tests");
            item.UpdateData(save);
            // The save keeps the reward as received and the progress of 2.
            Assert.True(save.rewardReceived);
            Assert.Equal(2, save.progress);
        }

        [Fact]
        public void TheModificatorMultipliesForItsTimeAndComesBackFromTheSave()
        {
            ModificatorPart part = ScriptableObject.CreateInstance<ModificatorPart>();
            SpecialEventItem item = StartedEvent<SpecialEventItem>("mod_tests", part);
            // With no modificator active its value is 1, which leaves what it multiplies
            // unchanged.
            Assert.False(part.CurrentModificator.IsModificatorActive());
            Assert.Equal(1, part.CurrentModificator.ModificatorValue);

            // Activating 600 seconds twice adds the times: about 1200 seconds are left, the range
            // allowing for seconds that pass during the test.
            part.CurrentModificator.ActivateModificator(600, 2);
            part.CurrentModificator.ActivateModificator(600, 2);
            Assert.True(part.CurrentModificator.IsModificatorActive());
            Assert.InRange(part.CurrentModificator.GetSecondsLeft(), 1190, 1200);

            // The save is given a VDSaveItem as its universal save before UpdateData, and a fresh
            // part applying it comes back active with value 2.
            SpecialEventSaveItem save = new SpecialEventSaveItem("mod_tests") { universalSave = new VD2020.VDSaveItem() };
            item.UpdateData(save);
            ModificatorPart restored = ScriptableObject.CreateInstance<ModificatorPart>();
            restored.ApplyData(save);
            Assert.True(restored.CurrentModificator.IsModificatorActive());
            Assert.Equal(2, restored.CurrentModificator.ModificatorValue);

            // Resetting the event ends the modificator and brings its value back to 1.
            item.ResetEvent();
            Assert.False(part.CurrentModificator.IsModificatorActive());
            Assert.Equal(1, part.CurrentModificator.ModificatorValue);
        }
    }

    // The battle pass as the player's start joins it: its icon opens its dialog, the points of a won level
    // count, a goal's reward is taken once and the state is kept across a restart; then the rule its saves
    // rest on (each universal save id reads back as its own class).
    public class BattlePassTests : GameStartFixture
    {
        public BattlePassTests()
        {
            StartGameServer();
        }

        private static BattlePassEventItem BattlePass =>
            (BattlePassEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("battle_pass");

        [Fact]
        public void TheBattlePass_ItsIconOpensItsDialog_AWonLevelsPointsCount_AGoalsRewardIsTakenOnce()
        {
            StartWithEvents("BattlePassIcon(Clone)");
            GameObject.Find("BattlePassIcon(Clone)").GetComponent<Button>().onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("BattlePassMainDialog"));
            Assert.True(Dialogs.IsDialogueOpened("BattlePassMainDialog"));

            // Ten points are added after the dialog opened; InitRewards and a frame rebuild its
            // reward list so the first free reward can be taken.
            BattlePass.AddScore(10);
            var dialog = Dialogs.GetDialogByName<BattlePassMainDialog>("BattlePassMainDialog");
            dialog.InitRewards();
            EngineHost.Frame();
            Button take = dialog.freeGrid.GetComponentsInChildren<UIBattlePassRewardElement>().First().button;
            Assert.True(take.interactable);
            int coins = GameController.Instance.GetCoins();
            // The first click opens the reward animation, accepted here; the second click on the
            // same button adds nothing, so the coins rise by 50 once and the button ends
            // non-interactable.
            take.onClick.Invoke();
            RunFramesUntil(() => Dialogs.IsDialogueOpened("ReceiveRewardAnimationDialog"));
            Dialogs.GetDialogByName<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog").OnAcceptButtonClick();
            take.onClick.Invoke();

            Assert.Equal(coins + 50, GameController.Instance.GetCoins());
            Assert.False(take.interactable);

            // Kept across a restart: the points and the reward taken.
            GameController.Instance.SpecialEvents.UpdateEvents();
            // Saving after the events' update and before the reset is what the restarted game
            // reads back: 10 points, reward 0 taken and reward 2 not.
            StorageController.Instance.SaveAll();
            EngineHost.Reset();
            StartWithEvents("BattlePassIcon(Clone)");
            Assert.Equal(10, BattlePass.Score);
            Assert.True(BattlePass.GetPart<SpecialEvents.BattlePass.BattlePassPart>().IsRewardReceived(0));
            Assert.False(BattlePass.GetPart<SpecialEvents.BattlePass.BattlePassPart>().IsRewardReceived(2));
        }

        [Fact]
        public void EachUniversalSaveId_ReadsBackAsItsOwnClass()
        {
            // Two classes named BattlePassSaveItem, one in SpecialEvents.BattlePass and one in the
            // global namespace, must each come back as itself, not as the other.
            var saves = new BaseUniversalSaveItem[]
            {
                new SpecialEvents.BattlePass.BattlePassSaveItem { IsElitePassPurchased = true },
                new global::BattlePassSaveItem { IsElitePassPurchased = true },
                new VD2020.VDSaveItem(),
                new HalloweenEventSaveItem(),
                new BaseUniversalSaveItem() // no class id: kept as a plain object
            };
            // As the saves are written (SavesSerialization): no type names, the class id instead.
            var context = new SerializationContext { Options = SerializationOptions.SuppressTypeInformation };
            // Each save is wrapped in an event save, written to JSON and read back; Assert.IsType
            // checks the exact class, so a base or sibling class fails.
            foreach (var save in saves)
            {
                var item = new SpecialEventSaveItem("e") { universalSave = save };
                string json = Json.SerializeToString(item, context);
                Assert.IsType(save.GetType(), Json.Deserialize<SpecialEventSaveItem>(json, context).universalSave);
            }
        }
    }
}
