/*
 * Configuration asset for the event. It holds the tooltip data and the names of the hint and start
 * dialogs. It keeps a per-event save record with a started flag, and it decides whether an icon
 * click opens the start dialog or the regular flow. Received rewards are forwarded to analytics
 * handlers. The event stops being available once its reward part is complete.
 */
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.Serialization;

namespace PatrickEvent
{
    [CreateAssetMenu(menuName = "SpecialEvent/Patrick2020/PatrickEventItem")]
    public class PatrickEventItem : SpecialEventItem
    {
        [Header("PatrickEventItem")]
        [SerializeField] private DetailRewardInfoData _tooltipData;
        [SerializeField] private string _hintDialogName;
        [SerializeField] private string _startDialogName;
        [SerializeField] private bool _forceOpenStartDialog;

        public string HintDialogName => _hintDialogName;

        public PatrickSaveItem SaveItem
        {
            get
            {
                // If the stored universal save is missing or has another type, it is replaced with
                // a fresh PatrickSaveItem. Any other data it held is dropped, and every read
                // returns this event's type.
                var saveItem = StorageController.Instance.SavesData.SpecialEvents.GetOrCreateById(id);
                if (saveItem.universalSave == null || !(saveItem.universalSave is PatrickSaveItem))
                {
                    saveItem.universalSave = new PatrickSaveItem();
                }
                return saveItem.universalSave as PatrickSaveItem;
            }
        }

        public DetailRewardInfoData TooltipData => _tooltipData;

        public void ShowStartDialog()
        {
            // Queued rather than opened at once, so it waits behind any dialogs already shown.
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(_startDialogName, null, this);
        }

        protected override void OnStartEvent()
        {
            base.OnStartEvent();
            ShowStartDialog();
        }
        
        public override void OnIconClick()
        {
            // The start dialog is shown until the start flag is saved. With _forceOpenStartDialog
            // set, it is shown on every click.
            if (SaveItem.isStarted && !_forceOpenStartDialog)
            {
                base.OnIconClick();
            }
            else
            {
                ShowStartDialog();
            }
        }

        public override void OnRewardReceived(string prizeId, int eventLevelId)
        {
            // Only analytics is notified here. The event passes on no other reward handling.
            EventManager.Instance.Call<SpecialEvents.Analytics.IPatrickAnalytics>(x => x.OnPrizeReceived(prizeId, eventLevelId));
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable() && !GetPart<RewardPart>().IsCompleted();
        }
    }
}
