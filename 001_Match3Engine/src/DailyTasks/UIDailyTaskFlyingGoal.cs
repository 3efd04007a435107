/*
 * Shows the event's current goal icon under _goalRoot and a count made with the given format, e.g.
 * "+{0}" and 3 give "+3".
 */
using SpecialEvents.Analytics;
using TMPro;
using UnityEngine;

namespace DailyTasks
{
    public class UIDailyTaskFlyingGoal : MonoBehaviour
    {
        [SerializeField] private TMP_Text _text;
        [SerializeField] private RectTransform _goalRoot;
        
        /// <summary>
        /// Each call instantiates another goal prefab under _goalRoot.
        /// </summary>
        public void UpdateView(DailyTasksEventItem eventItem, int count, string format)
        {
            var prefab = eventItem.GoalsPrefabs.GetPrefab(eventItem.EventPart.CurrentGoal);
            Instantiate(prefab, _goalRoot);
            
            _text.text = string.Format(format, count);
            
        }
    }
}
