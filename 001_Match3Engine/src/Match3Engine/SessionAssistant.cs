/*
 * The session of a level: the moves left, the level's rules (logic) and the board's resolution.
 * While nothing animates, matches or waits, the board resolves: every row or column of three or
 * more matchable chips of one colour matches; each matched chip counts towards the goals and is
 * destroyed, and the chips beside the match (or the abilities over them) hear of it (OnMatchNear);
 * then chips fall and new ones fill the board, until no match is left. A level whose goals are
 * reached ends the session, won; when the moves run out the out-of-moves window offers more (a
 * dearer deal at each fail of the level), or ends the level lost. Else the board at rest may
 * reshuffle (SessionAssistant.Shuffle.cs).
 */
using System.Collections.Generic;
using Match3Engine.Core;

namespace Match3Engine
{
    public partial class SessionAssistant : MonoSingleton<SessionAssistant>
    {
        public static CollectLevelLogic logic;

        public bool showHint = true;

        /// <summary>
        /// Counts the swaps that went through.
        /// </summary>
        public int EventCount;

        /// <summary>
        /// The ids of the goals that are no fruit and no chip's collect id, as the pieces that seek
        /// them name them. The first commit gives no numbers: these are the project's own, past
        /// the fruits' colours, the chips' collect ids, CollectItemId and ChipType.
        /// </summary>
        public enum TaskId
        {
            GRASS = 120,
            CLEAR_TILE = 121,
            CAGE = 122,
            FRUIT_BOX = 123,
            FRUIT_TREE = 124,
            COLLECT_BOTTLE = 125,
            SHOVEL = 126
        }

        /// <summary>
        /// The fewest chips in a line that make a rocket bomb, and those that make one of two rockets.
        /// </summary>
        public const int ROCKET_BOMB_MATCH = 4;
        public const int DOUBLE_ROCKET_BOMB_MATCH = 5;

        private int _matching;
        private int _animate;
        private int _waiting;
        private bool _active;
        private bool _outOfMoves;
        private int _failCount;

        public bool IsActive
        {
            get { return _active; }
        }

        /// <summary>
        /// The moves left.
        /// </summary>
        public int MovesCount
        {
            get { return logic != null ? logic.MovesCount : 0; }
            set
            {
                if (logic != null)
                {
                    logic.MovesCount = value;
                }
            }
        }

        public void Matching(int delta)
        {
            _matching += delta;
        }

        public void Animate(int delta)
        {
            _animate += delta;
        }

        public void Waiting(int delta)
        {
            _waiting += delta;
        }

        public bool CanIWait()
        {
            return _matching <= 0 && _animate <= 0 && _waiting <= 0;
        }

        public bool CanISolveGravity()
        {
            return _matching <= 0;
        }

        public bool CanIFinish()
        {
            return CanIWait() && FindMatches().Count == 0;
        }

        public void StartSession(CollectLevelLogic levelLogic)
        {
            logic = levelLogic;
            _matching = 0;
            _animate = 0;
            _waiting = 0;
            EventCount = 0;
            _outOfMoves = false;
            _failCount = 0;
            _active = true;
            Resolve();
        }

        public void ContinueSession()
        {
            _active = true;
        }

        public void EndSession()
        {
            _active = false;
        }

        private void Update()
        {
            if (_active && CanIWait())
            {
                Resolve();
                if (logic != null && logic.IsComplete)
                {
                    EndSession();
                    LevelLoadController.Instance.OnLevelEnd(true);
                }
                else if (logic != null && logic.IsFinished)
                {
                    // The moves ran out: the player is offered more, or gives the level up.
                    if (!_outOfMoves && UIMainController.HasInstance)
                    {
                        _outOfMoves = true;
                        UIOutOfMovesWindow window = UIMainController.Instance.GetWindow<UIOutOfMovesWindow>("OutOfMoves");
                        window.SetData(logic.Progress, _failCount++);
                        window.OpenWindow();
                    }
                }
                else
                {
                    _outOfMoves = false;
                    OnBoardStill();
                }
            }
        }

        /// <summary>
        /// Matches and refills until the board is still; true when anything matched.
        /// </summary>
        public bool Resolve()
        {
            bool matchedAny = false;
            while (true)
            {
                bool matched = MatchAnaliz();
                matchedAny |= matched;
                bool moved = CanISolveGravity() && FieldAssistant.Instance.Fill();
                if (!matched && !moved)
                {
                    return matchedAny;
                }
            }
        }

        /// <summary>
        /// Matches every line on the board; true when one matched.
        /// </summary>
        public bool MatchAnaliz()
        {
            List<List<Chip>> solutions = FindMatches();
            if (solutions.Count == 0)
            {
                return false;
            }
            HashSet<Chip> matched = new HashSet<Chip>();
            List<KeyValuePair<Slot, int>> rocketBombs = new List<KeyValuePair<Slot, int>>();
            foreach (List<Chip> solution in solutions)
            {
                matched.UnionWith(solution);
                if (solution.Count >= ROCKET_BOMB_MATCH)
                {
                    rocketBombs.Add(new KeyValuePair<Slot, int>(solution[0].parentSlot, solution.Count >= DOUBLE_ROCKET_BOMB_MATCH ? 2 : 1));
                }
            }
            HashSet<Element> near = new HashSet<Element>();
            foreach (Chip chip in matched)
            {
                Slot slot = chip.parentSlot;
                int id = chip.id;
                foreach (Side side in Utils.straightSides)
                {
                    Slot nearSlot = slot[side];
                    if (nearSlot == null)
                    {
                        continue;
                    }
                    Chip nearChip = nearSlot.GetChip();
                    if (nearChip != null && matched.Contains(nearChip))
                    {
                        continue;
                    }
                    // The element on top of the slot hears it: an ability over the chip, else the chip.
                    Element top = nearSlot.GetChild(true);
                    while (top != null && top.GetChild(true) != null)
                    {
                        top = top.GetChild(true);
                    }
                    if (top != null && near.Add(top))
                    {
                        top.OnMatchNear(id);
                    }
                }
                Element over = chip.GetChild(true);
                if (over != null)
                {
                    over.OnMatch();
                    continue;
                }
                CollectItemData data = new CollectItemData
                {
                    id = id,
                    mechSettingsName = chip.MechSetName,
                    item = chip.transform,
                    bornPos = chip.transform.position
                };
                if (chip.OnMatch() && logic != null)
                {
                    logic.Collect(data);
                }
            }
            foreach (KeyValuePair<Slot, int> made in rocketBombs)
            {
                CreateRocketBomb(made.Key, made.Value);
            }
            return true;
        }

        /// <summary>
        /// A line of four or more collapses into a rocket bomb in the slot of its first chip (one
        /// rocket, two from a line of five or more), unless that slot holds a chip still.
        /// </summary>
        private void CreateRocketBomb(Slot slot, int rocketCount)
        {
            if (slot == null || slot.GetChip() != null)
            {
                return;
            }
            BombRocket bomb = FieldAssistant.Instance.GetNewElement<BombRocket>(Constants.BOMB_ROCKET, slot);
            bomb.id = Bomb.ROCKET_BOMB_ID;
            bomb.Initialize(rocketCount);
        }

        /// <summary>
        /// The lines of three or more matchable chips of one colour, rows and columns.
        /// </summary>
        public List<List<Chip>> FindMatches()
        {
            List<List<Chip>> solutions = new List<List<Chip>>();
            FieldAssistant field = FieldAssistant.Instance;
            for (int y = 0; y < field.Height; y++)
            {
                CollectLines(solutions, field.Width, x => field.GetSlot(x, y));
            }
            for (int x = 0; x < field.Width; x++)
            {
                CollectLines(solutions, field.Height, y => field.GetSlot(x, y));
            }
            return solutions;
        }

        private static void CollectLines(List<List<Chip>> solutions, int length, System.Func<int, Slot> slotAt)
        {
            List<Chip> line = new List<Chip>();
            for (int i = 0; i <= length; i++)
            {
                Chip chip = null;
                if (i < length)
                {
                    Slot slot = slotAt(i);
                    if (slot != null && slot.MatchUnlocked())
                    {
                        chip = slot.GetChip();
                        if (chip != null && !chip.IsMatchable())
                        {
                            chip = null;
                        }
                    }
                }
                if (chip != null && line.Count > 0 && line[0].id == chip.id)
                {
                    line.Add(chip);
                    continue;
                }
                if (line.Count >= 3)
                {
                    solutions.Add(line);
                }
                line = new List<Chip>();
                if (chip != null)
                {
                    line.Add(chip);
                }
            }
        }
    }
}
