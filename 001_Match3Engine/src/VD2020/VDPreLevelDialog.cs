/*
 * Pre-level panel that closes at once unless the user has started the event. Otherwise it shows
 * the event's currency sprite and, while the modificator is active, its modificator view.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VD2020
{
    public class VDPreLevelDialog: BaseUIPartDialog
    {
        [SerializeField] private GameObject _modificatorView;
        [SerializeField] private Image _currencyImg;

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            
            VDEventItem currentEvent = _specialEvent as VDEventItem;
            if (!currentEvent.IsUserStartEvent())
            {
                CloseImmideatly();
                return;
            }
            _currencyImg.sprite = currentEvent.GetCurrencySprite();

            if (_modificatorView != null)
            {
                _modificatorView.gameObject.SetActive(currentEvent.CurrentModificator.IsModificatorActive());
            }
        }

        /// <summary>
        /// Close always takes the immediate path, skipping the base dialog's normal closing
        /// behaviour.
        /// </summary>
        public override void Close()
        {
            base.CloseImmideatly();
        }
    }
}
