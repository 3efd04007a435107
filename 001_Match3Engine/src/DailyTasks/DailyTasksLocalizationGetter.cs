/*
 * Returns the translated text for a daily tasks goal. The first entry matching the goal supplies a
 * key, which Language.Get looks up in the configured sheet ("Events" by default). A goal with no
 * matching entry gives null.
 */
namespace DailyTasks
{
    using Assets.Scripts.Core;
    using UnityEngine;

    [CreateAssetMenu(fileName = "DailyTasksLocalizationGetter", menuName = "DailyTasks/DailyTasksLocalizationGetter")]
    public class DailyTasksLocalizationGetter : ScriptableObject {
        [SerializeField]
        private GoalsLocalization[] _keys;

        [SerializeField]
        private string sheetTitle = "Events";

        public string GetText(DailyTasksGoals goal) 
        {
            for (int i = 0; i < _keys.Length; i++)
            {
                if (_keys[i].goal == goal)
                {
                    return Language.Get(_keys[i].key, sheetTitle);
                }
            }
            return null;
        }
    }
}
