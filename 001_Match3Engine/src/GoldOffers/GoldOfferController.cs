/*
 * Shows a gold offer in its dialog: the products that the view builder makes, the event's time left
 * in the dialog's timer; a product bought is told to the analytics, and the dialog closes once the
 * offer has nothing left to sell.
 */
using System.Collections.Generic;
using SpecialEvents.Analytics;
using TriggerOffers;

namespace GoldOffers
{
    public class GoldOfferController
    {
        private readonly GoldOffer _offer;

        private readonly IViewGoldOffer _view;

        private readonly SpecialEventItem _event;

        private readonly IGoldOfferViewBuilder _viewBuilder;

        private List<GoldOfferProductController> _products;

        public GoldOfferController(GoldOffer offer, IViewGoldOffer view, SpecialEventItem eventItem, IGoldOfferViewBuilder viewBuilder)
        {
            _offer = offer;
            _view = view;
            _event = eventItem;
            _viewBuilder = viewBuilder;
        }

        public void ShowView()
        {
            _products = _viewBuilder.Construct();
            foreach (var product in _products)
                product.OnPurchased += OnPurchased;
            _view.TimerUpdater.Run(_view.Timer, _event.GetSecondsLeft);
        }

        private void OnPurchased(IGoldOfferProduct product)
        {
            EventManager.Instance.Call<ILastChanceAnalytics>(x => x.OnLastChanceOfferPurchase(product.Name, _event.GetSecondsLeft(), product.Purchase.CurrencyAmount()));
            if (!_offer.Available())
                _view.CloseView();
        }
    }
}
