// The special events' parts written from their callers, run in a started game as the events
// controller runs them: the line event moves on with each level won and pays each check point's
// reward once, then is no longer available; the chest for N levels is won after N levels and paid
// once; the modificator multiplies for its time and comes back from the event's own save.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Events3Tests : GameStartFixture
    {
        public Events3Tests()
        {
            StartInGarden();
        }

        private static void SetField(object target, string name, object value)
        {
            System.Type type = target.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null) type = type.BaseType;
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        private static SimpleRewardPack Coins(int amount)
        {
            SimpleRewardPack pack = ScriptableObject.CreateInstance<SimpleRewardPack>();
            pack.rewardsData = new List<RewardData> { new RewardData { type = RewardType.Coins, amount = amount } };
            return pack;
        }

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
            item.OnGameEvent(new GameEventArgs { eventType = GameEventType.LevelCompleted });
        }

        [Fact]
        public void TheLineEventPaysEachCheckPointOnceAndEndsWithTheLast()
        {
            LineEventPart part = ScriptableObject.CreateInstance<LineEventPart>();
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
            part.TakePendingReward();
            part.TakePendingReward();
            Assert.Equal(coins + 20, game.GetCoins());
            Assert.Null(part.GetPendingReward());

            WinLevel(item);
            Assert.Null(part.GetPendingReward());
            WinLevel(item);
            part.TakePendingReward();
            Assert.Equal(coins + 70, game.GetCoins());
            Assert.True(part.IsCompleted());
            Assert.False(item.IsAvailable());

            // The progress and the rewards taken come back from the event's save.
            SpecialEventSaveItem save = new SpecialEventSaveItem("line_tests");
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
            Assert.True(part.CheckProgress());
            WinLevel(item);
            WinLevel(item);
            Assert.Equal(2, part.Progress);
            Assert.False(part.CheckProgress());

            int coins = game.GetCoins();
            Assert.Equal(40, part.GetRewardsList().GetCoinsValue());
            part.TakeReward();
            part.TakeReward();
            Assert.Equal(coins + 40, game.GetCoins());

            SpecialEventSaveItem save = new SpecialEventSaveItem("chest_tests");
            item.UpdateData(save);
            Assert.True(save.rewardReceived);
            Assert.Equal(2, save.progress);
        }

        [Fact]
        public void TheModificatorMultipliesForItsTimeAndComesBackFromTheSave()
        {
            ModificatorPart part = ScriptableObject.CreateInstance<ModificatorPart>();
            SpecialEventItem item = StartedEvent<SpecialEventItem>("mod_tests", part);
            Assert.False(part.CurrentModificator.IsModificatorActive());
            Assert.Equal(1, part.CurrentModificator.ModificatorValue);

            part.CurrentModificator.ActivateModificator(600, 2);
            part.CurrentModificator.ActivateModificator(600, 2);
            Assert.True(part.CurrentModificator.IsModificatorActive());
            Assert.InRange(part.CurrentModificator.GetSecondsLeft(), 1190, 1200);

            SpecialEventSaveItem save = new SpecialEventSaveItem("mod_tests") { universalSave = new VD2020.VDSaveItem() };
            item.UpdateData(save);
            ModificatorPart restored = ScriptableObject.CreateInstance<ModificatorPart>();
            restored.ApplyData(save);
            Assert.True(restored.CurrentModificator.IsModificatorActive());
            Assert.Equal(2, restored.CurrentModificator.ModificatorValue);

            item.ResetEvent();
            Assert.False(part.CurrentModificator.IsModificatorActive());
            Assert.Equal(1, part.CurrentModificator.ModificatorValue);
        }
    }
}
