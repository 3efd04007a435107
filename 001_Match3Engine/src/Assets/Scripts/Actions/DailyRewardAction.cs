/*
 * Quest action that shows a day's reward mail and claims it only after the popup closes. The id
 * joins the parent chapter id and day id, so chapter "Ch1" and day 3 give "Ch1Day3Reward". Unlike
 * the chapter reward, both the claim and the day-finished analytics event happen in the close
 * callback, and Finish runs after them. If no mail has that id, the action finishes at once.
 */
using Assets.Scripts.Quests;
using UnityEngine;
using Assets.Scripts;

namespace Assets.Scripts.Actions 
{
    public class DailyRewardAction : ScActionBase
    {
        Mail _mail;

        public override void Start()
        {
            base.Start();
            GetReward();
        }

        public override void ForceFinish()
        {
            base.ForceFinish();
            GetReward();
        }

        void GetReward( )
        {

            string chapterId = ParentQuest.ParentDay.ParentChapter.Id;
            int dayId = ParentQuest.ParentDay.Id;

            string id = string.Format("{0}Day{1}Reward", chapterId, dayId);
            _mail = GameController.Instance.MailSystem.GetMailById(id);
            if (_mail == null)
            {
                Finish();
                return;
            }
            GameController.Instance.MailSystem.AddMailAndOpenInQueue(_mail, OnCloseMailPopupWindow);
        }

        void OnCloseMailPopupWindow(PopupCallbackParameters obj)
        {
            if (_mail != null)
            {
                GameController.Instance.MailSystem.ClaimMail(_mail, true);

                // The analytics event is sent only when an AnalyticsController singleton exists.
                // The claim above happens either way.
                if (MonoSingleton< AnalyticsController >.HasInstance)
                {
                    string chapterId = ParentQuest.ParentDay.ParentChapter.Id;
                    int dayId = ParentQuest.ParentDay.Id;
                    MonoSingleton<AnalyticsController>.Instance.TrackDayFinished(chapterId, dayId);
                }
            }

            Finish();
        }
    }
}
