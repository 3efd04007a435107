/*
 * LevelLoadController's part that tells a level's goals to the windows before it (the pre-level and
 * sequence windows): for each goal its text (with {0} where the count goes), the goal's item id (its
 * icon) and how many to collect.
 */
using System.Collections.Generic;
using Match3Level;
using UnityEngine;

namespace Match3Engine
{
    public partial class LevelLoadController
    {
        public Dictionary<string, KeyValuePair<int, int>> GetLevelTasks(int levelNum)
        {
            LevelDataSO levelData = Resources.Load<LevelDataSO>(GetLevelPath(levelNum));
            return levelData != null ? GetTasks(levelData.fieldData) : null;
        }

        public Dictionary<string, KeyValuePair<int, int>> GetCurrLevelTasks()
        {
            return currFieldData != null ? GetTasks(currFieldData) : GetLevelTasks(CurrentLevel);
        }

        private static Dictionary<string, KeyValuePair<int, int>> GetTasks(FieldDataSO fieldData)
        {
            if (fieldData == null)
            {
                return null;
            }
            Dictionary<string, KeyValuePair<int, int>> tasks = new Dictionary<string, KeyValuePair<int, int>>();
            string format = Language.Get("TasksForLevelWindow.Collect", "Common");
            foreach (CollectLevelLogic.CollectingProgressData goal in GetGoals(fieldData))
            {
                tasks[format.Replace("{1}", goal.id.ToString())] = new KeyValuePair<int, int>(goal.id, goal.need);
            }
            return tasks;
        }
    }
}
