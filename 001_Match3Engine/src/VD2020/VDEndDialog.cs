/*
 * End-of-event dialog that, when its third open parameter is true, opens the lives inbox window on
 * decline before the normal decline handling runs.
 */
using UnityEngine;
using VD2020;

namespace VD2020
{
    public class VDEndDialog:BaseDialogEventDialog<VDEventItem>
    {
        /// <summary>
        /// Read from param[2] in OnOpen; stays false when fewer than three parameters are passed.
        /// </summary>
        private bool _openInboxDialog = false;
        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            if (param!=null && param.Length>2)
            {
                _openInboxDialog = (bool)param[2];
            }
             
        }

        public override void OnDeclineButtonClick()
        {
            if (_openInboxDialog)
            {
                UIMainController.Instance.GetWindow<UIInboxPopup>(UIConstants.DIALOG_LIVES_INBOX).OpenWindow();
            }

            base.OnDeclineButtonClick();
            
        }
    }
}
