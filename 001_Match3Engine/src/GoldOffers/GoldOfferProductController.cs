/*
 * One product of a gold offer in its view: a click on its buy button buys it (its price in coins)
 * and gives its rewards; the view then shows it bought.
 */
using System;
using TriggerOffers;

namespace GoldOffers
{
    public class GoldOfferProductController
    {
        private readonly IGoldOfferProduct _product;

        private readonly IViewGoldOfferProductRoot _view;

        public event Action<IGoldOfferProduct> OnPurchased;

        public GoldOfferProductController(IGoldOfferProduct product, IViewGoldOfferProductRoot view)
        {
            _product = product;
            _view = view;
            _view.UpdatePurchaseStatus(_product.IsConsumed());
            _view.Purchase.OnPurchaseClick += Purchase;
        }

        private void Purchase()
        {
            if (_product.IsConsumed() || !_product.Purchase.TryPurchase())
                return;
            foreach (var reward in _product.Rewards)
                reward.Apply();
            _view.UpdatePurchaseStatus(_product.IsConsumed());
            OnPurchased?.Invoke(_product);
        }
    }
}
