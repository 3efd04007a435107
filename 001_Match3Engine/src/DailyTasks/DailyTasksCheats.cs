/*
 * A tester panel for the daily tasks event. A progress number typed into the input field is
 * written to the event's tasks part. Rewards with a level at or below that number are marked
 * received, and the goal is refreshed. Clear deletes the event's save and restarts it.
 */
namespace DailyTasks
{
    using System;
    
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    using Cheats;

    public class DailyTasksCheats : EventCheats<DailyTasksEventItem, DailyTaskDialog>
    {


        [SerializeField]
        private TMP_InputField _levelInputField;

        private int _progress;

        #region PROPERTIES
        public DailyTasksPart EventPart { get { return _eventItem.GetPart<DailyTasksPart>(); } }

        public RewardProductPart RewardProductPart { get { return _eventItem.GetPart<RewardProductPart>(); } }
        #endregion
        
        public override void Open()
        {
            base.Open();
            // Shows the last progress set through this panel, starting at 0, not the event's live
            // progress.
            _levelInputField.text = _progress.ToString();
        }

        private void UpdateRewards()
        {
            for (int i = 0; i < RewardProductPart.rewards.Count; i++)
            {
                RewardProductPart.rewards[i].Received = RewardProductPart.rewards[i].level <= _progress;
            }
        }

        public void Clear()
        {
            Assets.Scripts.Core.StorageController.Instance.SavesData.SpecialEvents.RemoveById(_eventItem.id);
            _eventItem.EndEvent();
            _eventItem.StartEvent();
            UIMainController.Instance.MainUIDialog.specialEventPlacements.UpdateIcons();
        }

        public void SetLevel()
        {
            if (!string.IsNullOrEmpty(_levelInputField.text))
            {
                // If the text is not a number, TryParse sets _progress to 0.
                int.TryParse(_levelInputField.text, out _progress);
            }
   
            EventPart.Progress = _progress;
            UpdateRewards();
            EventPart.UpdateGoal();
        }
    }
}
