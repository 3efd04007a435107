/*
 * Hint dialog for the modificator event: accepting opens the match-3 start window and then runs
 * the base accept. Both accept and close are ignored once the dialog is no longer open.
 */
using UnityEngine;
using VD2020;

namespace VD2020
{
    public class VDHintX2Dialog: BaseDialogEventDialog<VDModificatorEventItem>
    {
        
        public override void OnAcceptButtonClick()
        {
            if (IsOpened)
            {
                GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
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
