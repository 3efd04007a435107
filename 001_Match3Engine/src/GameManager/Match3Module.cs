/*
 * The match-3 module as the rest of the game reaches it: the manager of the board in play (the
 * managers of the match-3 types are in Match3Module.Managers.cs), a level prepared to be played
 * next (with what to do when it ends, won or not) and its start once the caller is done, and the
 * mechanic sets of its board elements, found by name first in the mechanics settings that an event
 * added, else under Resources/Mechanics and kept once loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

namespace GameManager
{
    public static partial class Match3Module
    {
        private static readonly Dictionary<string, MechanicSet> _mechanicSets = new Dictionary<string, MechanicSet>();
        private static readonly List<MechanicsSettings> _eventMechanics = new List<MechanicsSettings>();

        /// <summary>
        /// The manager of the board in play.
        /// </summary>
        public static FieldAssistant FieldManager
        {
            get { return FieldAssistant.Instance; }
        }

        private static Action<bool> _onPreparedLevelEnd;

        /// <summary>
        /// The match-3 AB group that the saves keep (AbController).
        /// </summary>
        public static string CurrentLevelAbGroup
        {
            get { return MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.Match3Block.AbGroup; }
        }

        /// <summary>
        /// Whether the match-3 scene is the one on.
        /// </summary>
        public static bool IsActive
        {
            get { return MonoSingleton<GameController>.Instance.IsMatch3State; }
        }

        /// <summary>
        /// Sets the level of that number and type to be played next; onLevelEnd hears once whether
        /// it was won.
        /// </summary>
        public static void PrepareLevel(int levelNum, Match3Type type, Action<bool> onLevelEnd)
        {
            LevelLoadController.Match3Type = type;
            LevelLoadController.CurrentLevel = levelNum;
            _onPreparedLevelEnd = onLevelEnd;
        }

        /// <summary>
        /// Tells the prepared level's caller that the level ended.
        /// </summary>
        public static void OnLevelEnd(bool won)
        {
            Action<bool> onLevelEnd = _onPreparedLevelEnd;
            _onPreparedLevelEnd = null;
            if (onLevelEnd != null)
            {
                onLevelEnd(won);
            }
        }

        /// <summary>
        /// Runs onStart, then loads the level's scene once the wait is over.
        /// </summary>
        public static void TryStartMatch3(Action onStart, CustomYieldInstruction wait)
        {
            SceneLoader loader = MonoSingleton<SceneLoader>.Instance;
            loader.StartCoroutine(StartAfter(loader, wait));
            if (onStart != null)
            {
                onStart();
            }
        }

        private static IEnumerator StartAfter(SceneLoader loader, CustomYieldInstruction wait)
        {
            if (wait != null)
            {
                yield return wait;
            }
            loader.TryStartMatch3();
        }

        /// <summary>
        /// Adds an event's mechanic sets to those that the board's elements find by name.
        /// </summary>
        public static void AddEventMechanicsSO(MechanicsSettings settings)
        {
            if (settings != null && !_eventMechanics.Contains(settings))
            {
                _eventMechanics.Add(settings);
            }
        }

        /// <summary>
        /// The module's content: the mechanic sets loaded for the type in play.
        /// </summary>
        public static readonly Match3ContentManager ContentManager = new Match3ContentManager();

        internal static void ClearLoadedMechanicSets()
        {
            _mechanicSets.Clear();
        }

        public static MechanicSet GetMechanicSetByName(Match3Type type, string mechSetName)
        {
            MechanicSet set;
            for (int i = _eventMechanics.Count - 1; i >= 0; i--)
            {
                set = _eventMechanics[i].GetMechanicSetByName(mechSetName);
                if (set != null)
                {
                    return set;
                }
            }
            if (!_mechanicSets.TryGetValue(mechSetName, out set) || set == null)
            {
                set = Resources.Load<MechanicSet>("Mechanics/" + mechSetName);
                if (set != null)
                {
                    set.name = mechSetName;
                    _mechanicSets[mechSetName] = set;
                }
            }
            return set;
        }
    }
}
