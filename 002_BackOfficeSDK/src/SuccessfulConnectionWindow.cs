/*
 * Confirmation window whose only behaviour is raising AcceptButtonClickEvent when Accept is
 * called; opening and closing come from the Window base class.
 */
using System;

namespace BackOfficeSDK
{
    internal class SuccessfulConnectionWindow : Window, ISuccessfulConnectionWindow
    {
        #region ---------- Properties ----------

        public event Action AcceptButtonClickEvent;

        #endregion

        #region ---------- Public Methods ----------

        public void Accept()
        {
            if (AcceptButtonClickEvent != null)
            {
                AcceptButtonClickEvent();
            }
        }

        #endregion
    }
}
