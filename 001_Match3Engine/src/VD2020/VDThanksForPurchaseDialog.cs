/*
 * Shown after a purchase with the event item as its first parameter; closing it reopens that
 * event's popup with the item, then closes this dialog.
 */
using UnityEngine;

namespace VD2020
{
    public class VDThanksForPurchaseDialog : BaseDialog
    {
        private VDEventItem _item;

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            _item = param[0] as VDEventItem;
        }

        public override void Close()
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_item.popupName, null, new object[] { _item });
            base.Close();
        }
    }
}
