/*
 * Dialog view for a gold offer. The controller asks it for one product slot per product. It shows
 * the player's coin count and keeps that count current from CoinsUpdated UI events. It reports any
 * window close back through OnCloseButtonClickEvent, using a close listener that is added on each
 * open and removes itself when it fires.
 */
using System.Collections.Generic;
using GoldOffers;
using TriggerOffers;
using TMPro;
using UnityEngine;

namespace SpecialEvents.LastChance
{
    public class LastChanceOfferDialog : BaseDialog, IViewGoldOffer
    {
        [SerializeField]
        private RectTransform _viewProductRoot;

        [SerializeField]
        private ViewGoldOfferProductRoot _viewProductRootTemplate;

        [SerializeField]
        private ViewTimer _timer;

        [SerializeField]
        private ViewTimerUpdater _timerUpdater;

        [SerializeField]
        private TMP_Text _coinsCountTextElement;

        public event System.Action<IViewGoldOffer> OnCloseButtonClickEvent;

        IViewTimer IViewGoldOffer.Timer => _timer;
        ViewTimerUpdater IViewGoldOffer.TimerUpdater => _timerUpdater;

        /// <summary>
        /// Creates one template copy under _viewProductRoot per product. It does not bind products
        /// to the copies; the builder pairs slots and products by index.
        /// </summary>
        public IViewGoldOfferProductRoot[] GetViewProducts(List<IGoldOfferProduct> products)
        {
            var result = new IViewGoldOfferProductRoot[products.Count];
            for (int i = 0; i < result.Length; ++i)
            {
                var root = Instantiate(_viewProductRootTemplate, _viewProductRoot);
                result[i] = root;
            }
            return result;
        }

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            UpdateCoinsCount(GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins));
            // Added on every open; OnWindowCloseHandler removes it, so each open holds exactly one
            // registration.
            OnWindowClosed.AddListener(OnWindowCloseHandler);
        }
        
        public override void ReceiveUIEvents(UIEventsArgs args)
        {
            switch (args.eventType)
            {
                case UIEventType.CoinsUpdated:
                    // The cast assumes CoinsUpdated arguments are always the value-changed kind;
                    // all other event types are ignored.
                    var eventType = (UIEventsValueChangedArgs)args;
                    UpdateCoinsCount(eventType.NewValue);
                    break;
            }
        }

        void IViewGoldOffer.CloseView()
        {
            Close();
        }
        
        private void UpdateCoinsCount(int amount)
        {
            // The text element is optional; without it, coin updates are skipped.
            if (_coinsCountTextElement != null)
            {
                _coinsCountTextElement.text = amount.ToString();
            }
        }
        
        private void OnWindowCloseHandler()
        {
            OnWindowClosed.RemoveListener(OnWindowCloseHandler);
            // Raised for any window close, not only a press of the close button, because it hangs
            // off OnWindowClosed.
            OnCloseButtonClickEvent?.Invoke(this);
        }
    }
}
