/*
 * Keeps per-level progress in memory as a map from level number to a list of attempts, each with
 * moves, a move limit and per-goal collection counts. LoadCurrent replaces the map with a fresh
 * dictionary from ReadData. SaveCurrent hands the map to WriteData only when it has entries, and
 * OnDisable clears it. The nested classes convert records to and from SimpleJSON nodes, each
 * passing its elements to the next class down: LevelData to LevelProgress to CollectProgress.
 */
using System.Collections.Generic;
using SimpleJSON;
using Tools;

namespace Match3Engine
{
    public class LevelStat : MonoSingleton<LevelStat>
    {
        public string filepath = "levelstat.txt";
        /// <summary>
        /// Entries for one level build up in the order they are added; a level with no records has
        /// no key.
        /// </summary>
        private Dictionary<int, List<LevelProgress>> currData = new Dictionary<int, List<LevelProgress>>();

        /// <summary>
        /// Replaces the whole map, so entries added since the last load and not yet saved are
        /// dropped.
        /// </summary>
        public void LoadCurrent()
        {
            currData = ReadData(filepath);
        }

        /// <summary>
        /// Because the map is cleared here, anything not saved before the component is disabled is
        /// gone.
        /// </summary>
        private void OnDisable()
        {
            currData.Clear();
        }

        public void SaveCurrent()
        {
            // An empty map is never passed to WriteData.
            if (currData.Count > 0)
            {
                WriteData(currData, filepath);
            }
        }

        /// <summary>
        /// Creates the level's list on first use and then appends to it; two calls for level 3
        /// leave a two-entry list under key 3.
        /// </summary>
        public void AddDataForLevel(int levelNum, LevelProgress progress)
        {
            
            if (!currData.ContainsKey(levelNum))
            {
                currData.Add(levelNum, new List<LevelProgress>());
            }

            currData[levelNum].Add(progress);
        }

        public void RemoveDataForLevel(int levelNum)
        {
            if (currData.ContainsKey(levelNum))
            {
                currData.Remove(levelNum);
            }
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by the caller alter the kept data; a
        /// level with no key returns null.
        /// </summary>
        public List<LevelProgress> GetDataForLevel(int levelNum)
        {
            if (currData.ContainsKey(levelNum))
            {
                return currData[levelNum];
            }

            return null;
        }

        public static void WriteData(Dictionary<int, List<LevelProgress>> data, string filepath)
        {
        }

        public static Dictionary<int, List<LevelProgress>> ReadData(string filepath)
        {
            var res = new Dictionary<int, List<LevelProgress>>();

            return res;
        }

        public class CollectProgress
        {
            public int id;
            public int need;
            public int collected;

            /// <summary>
            /// Writes id, need and collected as ints under keys of the same names;
            /// DeserializeFromJson reads the same keys back.
            /// </summary>
            public static JSONNode SerializeToJson(CollectProgress ci)
            {
                JSONClass res = new JSONClass();

                res["id"].AsInt = ci.id;
                res["need"].AsInt = ci.need;
                res["collected"].AsInt = ci.collected;
            
                return res;
            }

            public static CollectProgress DeserializeFromJson(JSONNode json)
            {
                var res = new CollectProgress();

                res.id = json["id"].AsInt;
                res.need = json["need"].AsInt;
                res.collected = json["collected"].AsInt;

                return res;
            }
        }

        public class LevelProgress
        {
            public int moves;
            public int movesLimit;

            public CollectProgress[] collectData;

            /// <summary>
            /// Serializes each goal entry by index into a JSON array, then stores the array under
            /// collectData next to moves and movesLimit; collectData must not be null.
            /// </summary>
            public static JSONNode SerializeToJson(LevelProgress data)
            {
                JSONClass res = new JSONClass();

                JSONArray goalData = new JSONArray();

                for (int i = 0; i < data.collectData.Length; i++)
                {
                    goalData[i] = CollectProgress.SerializeToJson(data.collectData[i]);
                }

                res["moves"].AsInt = data.moves;
                res["movesLimit"].AsInt = data.movesLimit;
                res["collectData"] = goalData;

                return res;
            }

            public static LevelProgress DeserializeFromJson(JSONNode json)
            {
                // The array is sized from the stored collectData count, so a record with two goal
                // nodes yields two rebuilt CollectProgress entries.
                var goalDataLength = json["collectData"].Count;
                
                var goalData = new CollectProgress[goalDataLength];

                for (int i = 0; i < goalData.Length; i++)
                {
                    goalData[i] = CollectProgress.DeserializeFromJson(json["collectData"][i]);
                }

                var res = new LevelProgress();

                res.moves = json["moves"].AsInt;
                res.movesLimit = json["movesLimit"].AsInt;
                res.collectData = goalData;

                return res;
            }
        }

        public class LevelData
        {
            public int level;
            public LevelProgress[] progress;

            /// <summary>
            /// The same pattern one level up: each progress entry goes through LevelProgress, and
            /// the array sits under progress beside the level number.
            /// </summary>
            public static JSONNode SerializeToJson(LevelData data)
            {
                JSONClass res = new JSONClass();

                JSONArray progressData = new JSONArray();

                for (int i = 0; i < data.progress.Length; i++)
                {
                    progressData[i] = LevelProgress.SerializeToJson(data.progress[i]);
                }

                res["level"].AsInt = data.level;
                res["progress"] = progressData;
                
                return res;
            }

            public static LevelData DeserializeFromJson(JSONNode json)
            {
                var progressLength = json["progress"].Count;

                var progress = new LevelProgress[progressLength];

                for (int i = 0; i < progress.Length; i++)
                {
                    progress[i] = LevelProgress.DeserializeFromJson(json["progress"][i]);
                }

                var res = new LevelData();

                res.level = json["level"].AsInt;
                res.progress = progress;
                
                return res;
            }
        }
    }
}
