/*
 * The level to play and the root of the level's scene: its match-3 type (the main levels, the
 * tutorial's, an event's), its promo type and its number, set before the scene loads. When the
 * scene starts it loads that level: the level's asset (Match3Module/Levels/<type>/stNNN under
 * Resources) gives the field, its fruits, its goals and its moves; the board is made from the
 * field, its chips set or filled with the fruits, and the session starts with the goals. The
 * level's HUD is the HUD controller. When the level ends, won or not, the caller that prepared it
 * hears of it; a won level raises LevelCompleted, is recorded by its match-3 type's manager (coins,
 * a star, the next level), its tournament points go to the match-3 tournaments (from the tournaments'
 * level on) and it opens the level-complete window. Declining an event's level puts the type back
 * to the main levels.
 */
using System;
using System.Collections.Generic;
using Match3Engine.Core;
using Match3Level;
using UnityEngine;

namespace Match3Engine
{
    public partial class LevelLoadController : MonoSingleton<LevelLoadController>
    {
        public static Match3Type Match3Type = Match3Type.Default;
        public static string PromoType;
        public static int CurrentLevel = 1;

        private const string LEVELS_SCHEME = "Match3Module/Levels/LevelsScheme";

        // The variant picked for a level of two or more (by its type and number), kept until the level ends,
        // so the windows before it and the level show the same one.
        private static readonly Dictionary<string, string> ChosenVariants = new Dictionary<string, string>();

        [NonSerialized] public LevelDataSO currLevelData;
        [NonSerialized] public FieldDataSO currFieldData;

        private LevelSequenceMod _sequenceMode = LevelSequenceMod.None;
        private int[] _sequence = new int[0];
        private int _sequenceIndex;
        private Action _onSequenceEnd;

        public LevelSequenceMod SequenceMode
        {
            get { return _sequenceMode; }
        }

        /// <summary>
        /// The place of the level in play in its sequence, from 1.
        /// </summary>
        public int CurrSequenceNum
        {
            get { return _sequenceIndex + 1; }
        }

        public int CurrSequenceLength
        {
            get { return _sequence.Length; }
        }

        public HUDController HUDGetter
        {
            get { return HUDController.Instance; }
        }

        /// <summary>
        /// Whether the level in play has difficulty settings (DCS), as the QA label shows it.
        /// </summary>
        public bool GetDCSStatus()
        {
            return currLevelData != null && currLevelData.dcsData != null;
        }

        /// <summary>
        /// The level in play ended, won or not: the caller that prepared it hears of it.
        /// </summary>
        public void OnLevelEnd(bool won)
        {
            if (won && GameController.HasInstance)
            {
                GameController.Instance.RaiseEvent(new LevelCompletedEventArgs
                {
                    eventType = GameEventType.LevelCompleted,
                    type = new Match3LevelType { match3Type = Match3Type },
                    id = CurrentLevel,
                    isCompleted = won
                });
                CompleteLevel();
            }
            else
            {
                CallEventParts(x => x.OnLevelWasFailed());
            }
            GameManager.Match3Module.OnLevelEnd(won);
            ChosenVariants.Clear();
        }

        /// <summary>
        /// The won level: the match-3 type's manager records it (the level's coins, a star but in the
        /// endless mode, the next level) and the level-complete window shows what it gave.
        /// </summary>
        private void CompleteLevel()
        {
            LevelFinishData lfd = new LevelFinishData(CurrentLevel, currLevelData != null ? currLevelData.complexity : 0,
                0, 0, 0, currLevelData != null ? currLevelData.rewardCoinsCount : 0);
            lfd.addKeys = _sequenceMode != LevelSequenceMod.InfinityMode ? 1 : 0;
            lfd.tPoints = SessionAssistant.logic != null ? SessionAssistant.logic.TournamentPoints : 0;
            lfd.MovesLeftCount = SessionAssistant.logic != null ? SessionAssistant.logic.MovesCount : 0;
            CallEventParts(x => x.OnLevelWasFinished(lfd));
            GameManager.Match3Module.CurrentMatch3Getter.CompleteMatch3Level(lfd);
            if (lfd.tPoints > 0 && GameController.Instance.M3Tournaments != null && GameController.Instance.IsUserReadyForTournaments())
            {
                GameController.Instance.M3Tournaments.PostScore(lfd.tPoints);
            }
            UILevelCompleteWindow window = UIMainController.Instance.GetWindow<UILevelCompleteWindow>("LevelComplete");
            window.SetData(lfd, lfd.levelNum);
            window.OpenWindow();
        }

        /// <summary>
        /// The special events' parts that play along in the level (registered with EventManager) hear of
        /// it while they are enabled.
        /// </summary>
        private static void CallEventParts(Action<Match3TaskLogicEventPart> call)
        {
            EventManager.Instance.Call<IMatch3TaskLogicHandler>(x =>
            {
                var part = x as Match3TaskLogicEventPart;
                if (part != null && part.IsEnabled())
                {
                    call(part);
                }
            });
        }

        public static void DisableEvent()
        {
            Match3Type = Match3Type.Default;
            PromoType = null;
        }

        /// <summary>
        /// Plays the levels in a row from startIndex; onSequenceEnd when the last one is done.
        /// </summary>
        public void SetLevelSequence(LevelSequenceMod mode, int[] levels, int startIndex, Action onSequenceEnd)
        {
            _sequenceMode = mode;
            _sequence = levels ?? new int[0];
            _sequenceIndex = startIndex;
            _onSequenceEnd = onSequenceEnd;
            if (_sequenceIndex < _sequence.Length)
            {
                CurrentLevel = _sequence[_sequenceIndex];
            }
        }

        public bool IsSequenceModeSequence()
        {
            return _sequenceMode != LevelSequenceMod.None && _sequence.Length > 0;
        }

        public void LoadNextLevelFromSequence()
        {
            _sequenceIndex++;
            if (_sequenceIndex >= _sequence.Length)
            {
                Action onEnd = _onSequenceEnd;
                SetLevelSequence(LevelSequenceMod.None, new int[0], 0, null);
                if (onEnd != null) onEnd();
                return;
            }
            LoadLevel(_sequence[_sequenceIndex]);
        }

        public void RestartLevelSequence()
        {
            _sequenceIndex = 0;
            if (_sequence.Length > 0)
            {
                LoadLevel(_sequence[0]);
            }
        }

        /// <summary>
        /// The complexity of the level of that number (0 without its asset).
        /// </summary>
        public int GetLevelСomplexity(int levelNum)
        {
            LevelDataSO levelData = Resources.Load<LevelDataSO>(GetLevelPath(levelNum));
            return levelData != null ? levelData.complexity : 0;
        }

        /// <summary>
        /// The level's file as the levels' scheme names it for the player's A/B group (the type's
        /// first A/B group where the scheme has none of the player's), one of the level's variants
        /// at random, kept until the level ends; where the scheme names no such level,
        /// Match3Module/Levels/type/stNNN.
        /// </summary>
        private static string GetLevelPath(int levelNum)
        {
            TextAsset xml = Resources.Load<TextAsset>(LEVELS_SCHEME);
            LevelSchemeGroup group = xml == null ? null : Array.Find(new LevelLoaderXML(new System.IO.MemoryStream(xml.bytes)).Load<LevelsScheme>().groups, x => x.type == Match3Type);
            string abGroup = group != null ? new AbController().GetMatch3AbGroup() : null;
            ABGroup ab = group == null ? null : Array.Find(group.abGroups, x => x.groupId == abGroup) ?? group.abGroups[0];
            ABLevel level = ab == null ? null : Array.Find(ab.levels, x => x.key == levelNum.ToString());
            if (level != null && level.variants.Length > 0)
            {
                string key = group.key + "/" + levelNum, variant = level.variants[0].filename;
                if (level.variants.Length > 1 && !ChosenVariants.TryGetValue(key, out variant))
                {
                    ChosenVariants[key] = variant = level.variants[UnityEngine.Random.Range(0, level.variants.Length)].filename;
                }
                return "Match3Module/Levels/" + group.key + "/" + variant;
            }
            return "Match3Module/Levels/" + Match3Type + "/st" + levelNum.ToString("000");
        }

        private void Start()
        {
            // In the garden (whose pre-level window asks for a level's goals) no level loads.
            if (currLevelData == null && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != GameConstants.GARDEN_SCENE)
            {
                LoadCurrLevel();
            }
        }

        public void LoadCurrLevel()
        {
            LoadLevel(CurrentLevel);
        }

        /// <summary>
        /// Loads the level of that number and starts its session; onLoaded when the board is
        /// ready, false when the level has no asset.
        /// </summary>
        public void LoadLevel(int levelNum, Action<bool> onLoaded = null, bool showTasks = true)
        {
            string path = GetLevelPath(levelNum);
            LevelDataSO levelData = Resources.Load<LevelDataSO>(path);
            if (levelData == null || levelData.fieldData == null)
            {
                Debug.LogError("No level at " + path);
                if (onLoaded != null) onLoaded(false);
                return;
            }
            CurrentLevel = levelNum;
            currLevelData = levelData;
            currFieldData = levelData.fieldData;
            // The level's difficulty settings give its fruits their chances before the board is made.
            if (levelData.dcsData != null && levelData.dcsData.fruitChances != null && levelData.dcsData.fruitChances.CanUse())
            {
                levelData.dcsData.fruitChances.ProcessFruitsChance(currFieldData);
            }

            CreateField(currFieldData);
            SessionAssistant.Instance.StartSession(new CollectLevelLogic(levelData.steps, GetGoals(currFieldData)));
            CallEventParts(x => x.StartLevel());
            FieldCamera.Instance.ShowField();
            // The level's HUD and its window (moves, goals, boosters, quit) come with the board; the HUD's
            // buttons, kept from the last level (whose end disabled them), respond again.
            ManagerLocator.Get<IDialogManager>().GetStaticDialog<HUDController>(UIConstants.HUD_CONTROLLER).EnableButtons();
            UIMainController.Instance.GetWindow<UIMatch3Window>(UIConstants.WINDOW_MATCH3_GAME_UI).OpenWindow();
            ControlAssistant.Instance.SetVisitor(global::Core.InputModule.GameHandlers.DefaultHandlerVisitor.GetInstance());
            FUEController.TryStart(levelNum, Match3Type, string.Empty);
            Debug.Log("Level " + levelNum + " started: " + currFieldData.width + "x" + currFieldData.height + ", " + levelData.steps + " moves, from " + path);
            CallEventParts(x => StartCoroutine(x.OnStartFieldProcessesFinished()));
            if (onLoaded != null) onLoaded(true);
        }

        private static void CreateField(FieldDataSO fieldData)
        {
            FieldAssistant field = FieldAssistant.Instance;
            int height = fieldData.height;
            // The asset's first row is the top of the board.
            field.CreateField(fieldData.width, height, (x, y) => fieldData.GetCell(x, height - 1 - y).slot);
            field.chipColors.Clear();
            foreach (Fruits fruit in fieldData.fruits)
            {
                for (int i = 0; i < Mathf.Max(fruit.probability, 0); i++)
                {
                    field.chipColors.Add(fruit.num);
                }
            }
            foreach (Slot slot in field.allSlots)
            {
                CellData cell = fieldData.GetCell(slot.x, height - 1 - slot.y);
                if (!string.IsNullOrEmpty(cell.element))
                {
                    Chip element = NewElement(cell.element, slot) as Chip;
                    ChipType type;
                    if (element != null)
                    {
                        element.id = Enum.TryParse(cell.element, out type) ? (int)type : cell.chip;
                    }
                    // The coffee tray stands over four slots (its own at the lower left), as a SpawnBox does.
                    if (element is CoffeeTray)
                    {
                        foreach (Side side in new[] { Side.Top, Side.TopRight, Side.Right })
                        {
                            if (slot[side] != null) slot[side].LinkChip(element);
                        }
                    }
                    // The moss grows from the cell's power, in its first art.
                    if (element is Moss)
                    {
                        ((Moss)element).Initialize(1, cell.power);
                    }
                    // The digger takes the cell's power in hits, in its first art.
                    if (element is DiggerElement)
                    {
                        ((DiggerElement)element).Initialize(1, cell.power);
                    }
                }
                else if (cell.chip >= 0)
                {
                    field.GetNewSimpleChip(slot, cell.chip);
                }
            }
            MiniLogicAssistant.Instance.InitLevel(fieldData);
            field.Fill();
            PlaceChosenBoosters();
            foreach (Slot slot in field.allSlots)
            {
                CellData cell = fieldData.GetCell(slot.x, height - 1 - slot.y);
                // An ability of the level's format (ChipAbility: the butterfly) lays itself over the chip.
                Type chipAbility = string.IsNullOrEmpty(cell.ability) ? null : typeof(ChipAbility).Assembly.GetType("Match3Level." + cell.ability);
                if (chipAbility != null && typeof(ChipAbility).IsAssignableFrom(chipAbility) && slot.GetChip() != null)
                {
                    ((ChipAbility)Activator.CreateInstance(chipAbility)).SetAbility(slot.GetChip(), field);
                }
                else if (!string.IsNullOrEmpty(cell.ability) && slot.GetChip() != null)
                {
                    IPower ability = NewElement(cell.ability, slot.GetChip()) as IPower;
                    if (ability != null)
                    {
                        ability.Power = cell.power;
                    }
                    // A lifebuoy takes the colour of the chip it is over.
                    if (ability is Lifebuoy)
                    {
                        ((Lifebuoy)ability).Initialize(slot.GetChip().id, cell.power);
                    }
                }
            }
        }

        /// <summary>
        /// A booster chosen before the level that is a piece of the board (the ice-cream box) is spent
        /// and stands in place of a fruit at the start.
        /// </summary>
        private static void PlaceChosenBoosters()
        {
            GameController game = GameController.HasInstance ? GameController.Instance : null;
            if (game != null && game.IsBoosterSelected(BoosterType.IcecreamBox) && game.UseBooster(BoosterType.IcecreamBox))
            {
                game.DeselectBooster(BoosterType.IcecreamBox);
                Slot slot = FieldAssistant.Instance.TakeRandomChip(x => x.GetChip() is Berry);
                if (slot != null)
                {
                    FieldAssistant.Instance.GetNewElement<DoubleBomb>(Constants.BOMB, slot).id = DoubleBomb.ICECREAM_BOX_ID;
                }
            }
        }

        /// <summary>
        /// A new board element of the class of that name (Match3Engine's, or its abilities'), put into parent.
        /// </summary>
        private static Element NewElement(string name, Element parent)
        {
            Type type = typeof(Chip).Assembly.GetType("Match3Engine." + name) ?? typeof(Chip).Assembly.GetType("Match3Engine.Abilities." + name);
            if (type == null || !typeof(Element).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("No board element " + name);
                return null;
            }
            var make = typeof(FieldAssistant).GetMethod("GetNewElement", new[] { typeof(string), typeof(Element) }).MakeGenericMethod(type);
            Element element = (Element)make.Invoke(FieldAssistant.Instance, new object[] { name, parent });
            // A piece that readies itself for its level (a chest's hits, a dish's collect id) does it here.
            var initialize = type.GetMethod("Initialize", Type.EmptyTypes);
            if (initialize != null)
            {
                initialize.Invoke(element, null);
            }
            return element;
        }

        private static List<CollectLevelLogic.CollectingProgressData> GetGoals(FieldDataSO fieldData)
        {
            List<CollectLevelLogic.CollectingProgressData> goals = new List<CollectLevelLogic.CollectingProgressData>();
            foreach (Goal goal in new[] { fieldData.goal1, fieldData.goal2 })
            {
                if (goal != null && goal.count > 0)
                {
                    goals.Add(new CollectLevelLogic.CollectingProgressData { id = goal.id, need = goal.count });
                }
            }
            return goals;
        }
    }
}
