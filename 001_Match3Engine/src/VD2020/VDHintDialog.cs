/*
 * Hint dialog whose accept and close do nothing unless the dialog is still open, so repeated
 * clicks or calls after closing have no effect.
 */
using UnityEngine;
using VD2020;

namespace VD2020
{
    public class VDHintDialog: BaseDialogEventDialog<VDEventItem>
    {
        public override void OnAcceptButtonClick()
        {
            if (IsOpened)
            {
                base.OnAcceptButtonClick();
            }
        }

        public override void Close()
        {
            if (IsOpened)
            {
                base.Close();
            }
        }
    }
}
