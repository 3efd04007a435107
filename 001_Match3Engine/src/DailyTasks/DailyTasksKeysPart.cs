/*
 * Links key spending to the daily tasks event. While the current goal is Keys, every key spent is
 * added to the tasks part's progress, and quest completion shows the event popup. The part
 * registers itself with EventManager as a keys handler when the event starts or continues.
 */
namespace DailyTasks
{
    using UnityEngine;
    using Assets.Scripts.Cutscene;

    [NodeGroup("DailyTasks")]
    public class DailyTasksKeysPart : EventPart, IKeysHandler
    {
        private DailyTasksEventItem _eventItem;

        public DailyTasksEventItem SpecialEvent 
        {
            get 
            {
                if (_eventItem == null)
                {
                    _eventItem = EventItem as DailyTasksEventItem;
                }
                return _eventItem; 
            }
        }
       
        public void AddKeys(int addValue)
        {
            //no matter what to do when key added
        }

        public override void OnInit()
        {
            //no matter what to do after init when Event start
        }
        
        public void OnQuestComplete()
        {
            if (SpecialEvent.EventPart.CurrentGoal == DailyTasksGoals.Keys)
            {
                SpecialEvent.ShowPopup(false, null, true);
            }
        }

        public void SubstractKeys(int keysToSubsctract)
        {
            if (SpecialEvent.EventPart.CurrentGoal == DailyTasksGoals.Keys)
            {
                // Spending 3 keys raises progress by 3; the spent count is added to progress, not
                // subtracted.
                SpecialEvent.EventPart.Progress += keysToSubsctract;
            }
        }
        
        public override void StartEvent()
        {
            EventManager.Instance.AddHandler(this);
        }
        
        public override void ContinueEvent()
        {
            EventManager.Instance.AddHandler(this);
        }
    }
}
