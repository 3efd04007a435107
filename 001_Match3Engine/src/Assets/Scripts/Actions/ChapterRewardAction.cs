/*
 * Quest action that grants the parent chapter's reward mail and waits for its popup to close. The
 * mail id is the chapter id followed by "Reward", so chapter "Ch1" gives "Ch1Reward". The mail is
 * claimed before it is queued for display, and Finish runs from the popup close callback. A
 * missing quest, chapter or mail finishes at once.
 */
using Assets.Scripts.Quests;
using UnityEngine;
using Assets.Scripts;

namespace  Assets.Scripts.Actions 
{
    public class ChapterRewardAction : ScActionBase
    {
        Mail _mail;

        public override void Start()
        {
            base.Start();
            GetReward();
        }

        /// <summary>
        /// GetReward also runs when the quest is skipped, so the reward is still claimed and shown.
        /// </summary>
        public override void ForceFinish()
        {
            base.ForceFinish();
            GetReward();
        }

        void GetReward()
        {
            if (ParentQuest == null || ParentQuest.ParentDay.ParentChapter == null)
            {
                Finish();
                return;
            }

            string chapterId = ParentQuest.ParentDay.ParentChapter.Id;
            string id = string.Format("{0}Reward", chapterId);
            _mail = GameController.Instance.MailSystem.GetMailById(id);
            if (_mail == null)
            {
                Finish();
                return;
            }
            GameController.Instance.MailSystem.ClaimMail(_mail, true);
            GameController.Instance.MailSystem.AddMailAndOpenInQueue(_mail, OnCloseMailPopupWindow, chapterId);

        }

        void OnCloseMailPopupWindow(PopupCallbackParameters obj)
        {
            Finish();
        }
    }
}
