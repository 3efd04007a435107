/*
 * Maps a daily tasks goal to its prefab by searching the configured pairs in order. The first
 * matching entry wins, and null means the goal has no prefab.
 */
namespace DailyTasks
{
    using UnityEngine;

    [CreateAssetMenu(fileName = "DailyTasksGoalPrefabGetter", menuName = "DailyTasks/DailyTasksGoalPrefabGetter")]
    public class DailyTasksGoalPrefabGetter : ScriptableObject {

        [SerializeField]
        private DailyTaskGoalPrefab[] _prefabs;

        public GameObject GetPrefab(DailyTasksGoals goal) 
        {
            for (int i = 0; i < _prefabs.Length; i++)
            {
                if (_prefabs[i].goal == goal)
                {
                    return _prefabs[i].prefab;
                }
            }
            return null;
        }
    }
}
