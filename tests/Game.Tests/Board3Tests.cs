// The board's fruits and the event chips that take their place, through the game's own classes: the
// board's fruits are berries, counted towards a goal only while it wants their colour; an event's
// reskinned berry and its event chip match as their colour and are reported to the colour-chip
// listeners when crushed; a lifebuoy breaks under a match of its colour beside it and counts towards
// its goal; a match beside ice reaches it only over the chips that let it; a digger loses a hit to
// each match beside it and is reported when it has none left; an event's mechanics settings give the
// board's elements their mechanic sets; a won level raises LevelCompleted.
using System;
using System.Collections.Generic;
using System.Linq;
using Match3Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Board3Tests : IDisposable, IMatch3ColorChipHandler
    {
        private readonly List<Chip> _reported = new List<Chip>();

        public Board3Tests()
        {
            EngineHost.Reset();
            SessionAssistant.logic = null;
            EventManager.Instance.AddHandler(this);
        }

        public void Dispose()
        {
            EventManager.Instance.RemoveHandler(this);
            EngineHost.Reset();
            SessionAssistant.logic = null;
        }

        public void OnColorChipCollect(Chip chip)
        {
            _reported.Add(chip);
        }

        // A row of two berries of colour 1 and a chip of that kind and colour on the right.
        private static T MakeRow<T>(string name) where T : Chip
        {
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 1);
            field.GetNewSimpleChip(field.GetSlot(0, 0), 1);
            field.GetNewSimpleChip(field.GetSlot(1, 0), 1);
            T third = field.GetNewElement<T>(name, field.GetSlot(2, 0));
            third.Id = 1;
            return third;
        }

        // The session starts with the goal and resolves the board.
        private static void StartSession(CollectLevelLogic.CollectingProgressData goal)
        {
            SessionAssistant.Instance.StartSession(new CollectLevelLogic(10, new[] { goal }));
        }

        [Fact]
        public void TheBoardsFruitsAreBerriesCountedWhileAGoalWantsTheirColour()
        {
            var wanted = new CollectLevelLogic.CollectingProgressData { id = 1, need = 2 };
            MakeRow<Berry>(Constants.BERRY);
            FieldAssistant field = FieldAssistant.Instance;
            Assert.IsType<Berry>(field.GetSlot(0, 0).GetChip());

            StartSession(wanted);

            Assert.Equal(2, wanted.collected);
            Assert.Empty(field.allChips);
            Assert.Empty(_reported);
        }

        [Fact]
        public void EventChipsMatchAsTheirColourAndAreReportedToTheColourChipListeners()
        {
            var goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 };
            BerryReskin reskin = MakeRow<BerryReskin>(Constants.BERRY);

            StartSession(goal);

            Assert.Equal(new Chip[] { reskin }, _reported);
            Assert.Equal(3, goal.collected);

            // The event item is counted by its listener, not towards the level's goals.
            goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 };
            HalloweenElement item = MakeRow<HalloweenElement>(Constants.HALLOWEEN_ELEMENT);
            FieldAssistant field = FieldAssistant.Instance;
            _reported.Clear();

            StartSession(goal);

            Assert.Equal(new Chip[] { item }, _reported);
            Assert.Equal(2, goal.collected);
            Assert.Null(field.GetSlot(2, 0).GetChip());
            Assert.DoesNotContain(item, field.allChips);
        }

        [Fact]
        public void ALifebuoyBreaksUnderAMatchOfItsColourBesideItAndCountsTowardsItsGoal()
        {
            // A row of three 0s under a chip of colour 5 that wears a lifebuoy of colour 0 with one
            // hit left, and a 2 beside it.
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 2);
            for (int x = 0; x < 3; x++) field.GetNewSimpleChip(field.GetSlot(x, 0), 0);
            Chip worn = field.GetNewSimpleChip(field.GetSlot(0, 1), 5);
            field.GetNewSimpleChip(field.GetSlot(1, 1), 2);
            Lifebuoy lifebuoy = field.GetNewElement<Lifebuoy>("Lifebuoy", worn);
            lifebuoy.Power = 1;
            var goal = new CollectLevelLogic.CollectingProgressData { id = (int)CollectItemId.Lifebuoy, need = 1 };

            Assert.False(lifebuoy.OnMatchNear(2));
            Assert.Equal(1, lifebuoy.Power);

            StartSession(goal);

            // The match took the 0s; the worn chip fell, its lifebuoy broken and collected.
            Assert.True(goal.IsReached);
            Assert.Same(worn, field.GetSlot(0, 0).GetChip());
            Assert.Null(worn.GetChild<Lifebuoy>());
            Assert.Empty(field.GetItems<Lifebuoy>());
        }

        [Fact]
        public void ADiggerLosesAHitToEachMatchBesideItAndIsReportedWhenItHasNoneLeft()
        {
            // A row of three 1s under a digger with one hit left.
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 2);
            for (int x = 0; x < 3; x++) field.GetNewSimpleChip(field.GetSlot(x, 0), 1);
            DiggerElement digger = field.GetNewElement<DiggerElement>(Constants.DIGGER_ELEMENT, field.GetSlot(0, 1));
            digger.Id = 9;
            digger.Power = 1;
            var goal = new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 };

            StartSession(goal);

            Assert.Equal(new Chip[] { digger }, _reported);
            Assert.Equal(0, digger.Power);
            Assert.DoesNotContain(digger, field.allChips);
        }

        [Fact]
        public void AMatchBesideIceReachesItOnlyOverANutACapAnUmbrellaOrAShovel()
        {
            // A row of three 1s under a nut and a berry of colour 5, each under ice with two hits.
            FieldAssistant field = FieldAssistant.Instance;
            field.CreateField(3, 2);
            for (int x = 0; x < 3; x++) field.GetNewSimpleChip(field.GetSlot(x, 0), 1);
            Nut nut = field.GetNewElement<Nut>(Constants.NUT, field.GetSlot(0, 1));
            nut.Id = 9;
            Chip berry = field.GetNewSimpleChip(field.GetSlot(1, 1), 5);
            Ice nutIce = field.GetNewElement<Ice>(Constants.ICE_ABILITY, nut);
            Ice berryIce = field.GetNewElement<Ice>(Constants.ICE_ABILITY, berry);
            nutIce.sprites = berryIce.sprites = new Sprite[2];
            nutIce.Initialize(2);
            berryIce.Initialize(2);

            StartSession(new CollectLevelLogic.CollectingProgressData { id = 1, need = 10 });

            Assert.Equal(1, nutIce.Power);
            Assert.Equal(2, berryIce.Power);
            Assert.Same(nutIce, field.GetSlot(0, 0).GetChip().GetChild<Ice>());
        }

        [Fact]
        public void AnEventsMechanicsSettingsGiveTheBoardsElementsTheirMechanicSets()
        {
            HalloweenElement item = new GameObject("HalloweenElement").AddComponent<HalloweenElement>();
            Assert.Null(item.MechSet);

            MechanicSet set = ScriptableObject.CreateInstance<MechanicSet>();
            set.name = "HalloweenElement";
            MechanicsSettings settings = ScriptableObject.CreateInstance<MechanicsSettings>();
            settings.mechanicSets.Add(set);
            GameManager.Match3Module.AddEventMechanicsSO(settings);

            Assert.Same(set, item.MechSet);
        }
    }

    // A won level raises the LevelCompleted game event, which an event's level part counts (its
    // progress moves on); a lost level raises none.
    public class Board3LevelEndTests : GameStartFixture
    {
        public Board3LevelEndTests() : base(match3Scene: true)
        {
        }

        [Fact]
        public void AWonLevelMovesAnEventsLevelProgressOnAndALostOneDoesNot()
        {
            StartGame();
            SpecialEventItem item = GameController.Instance.SpecialEvents.Items.OfType<SpecialEventItem>().First();
            LevelEventPart part = ScriptableObject.CreateInstance<LevelEventPart>();
            part.match3Data = new AdditionalMatch3Data { type = Match3Type.Default };
            item.parts.Add(part);
            try
            {
                GameManager.Match3Module.PrepareLevel(1, Match3Type.Default, null);
                SceneLoader.Instance.TryStartMatch3();
                for (int i = 0; i < 60 && !SessionAssistant.HasInstance; i++) EngineHost.Frame();
                EngineHost.Frame();

                LevelLoadController.Instance.OnLevelEnd(false);
                Assert.Equal(0, part.Progress);

                ReachTheGoals();
                EngineHost.Frame();

                Assert.Equal(1, part.Progress);
            }
            finally
            {
                item.parts.Remove(part);
            }
        }
    }
}
