/*
 * Builds product controllers for a gold offer. It filters out consumed products and gets matching
 * slots from the dialog. It then fills each slot's reward and purchase views through the provider
 * context, sets a comparison shop price, and wraps each product and slot pair in a
 * GoldOfferProductController.
 */
using GameDevWare.Serialization;
using GoldOffers;
using TriggerOffers;
using System.Collections.Generic;

namespace SpecialEvents.LastChance
{
    public class LastChanceViewBuilder : IGoldOfferViewBuilder
    {
        private readonly GoldOffer _offer;
        
        private readonly IViewGoldOffer _viewOffer;

        private readonly IGoldOfferViewProviderContext _viewContext;

        public LastChanceViewBuilder(GoldOffer offer, IViewGoldOffer viewOffer, IGoldOfferViewProviderContext viewContext)
        {
            _offer = offer;
            _viewOffer = viewOffer;
            _viewContext = viewContext;
        }
        
        public List<GoldOfferProductController> Construct()
        {
            var controller = new List<GoldOfferProductController>();
            var allProductsNotConsumed = _offer.AllProducts.FindAll(x => !x.IsConsumed());
            var viewProducts = _viewOffer.GetViewProducts(allProductsNotConsumed);
            // Stops at the shorter of the two lists, so a view that returns fewer slots simply
            // shows fewer products.
            for (var i = 0; i < viewProducts.Length && i < allProductsNotConsumed.Count; i++)
            {
                var product = allProductsNotConsumed[i];
                var viewProduct = viewProducts[i];
                // Every reward of the product is added to the slot's reward root in list order.
                Construct(viewProduct.Reward, (IReward[])product.Rewards, _viewContext.RewardProvider);
                var purchase = product.Purchase.Construct(_viewContext.PurchaseProvider);
                viewProduct.Purchase.Add(purchase);
                // The extra text is the shop price from GetShopPriceAmount, computed from the
                // purchase amount and the product name.
                purchase.SetAdditionalPriceText(GetShopPriceAmount((int)product.Purchase.CurrencyAmount(),product.Name).ToString());
                controller.Add(new GoldOfferProductController(product, viewProduct));
            }
            return controller;
        }

        private void Construct(ViewRewardRoot rewardRoot, IReward[] rewardlist, IViewRewardProvider rewardProvider)
        {
            for (int i = 0; i < rewardlist.Length; i++)
            {
                rewardRoot.Add(rewardlist[i].Construct(rewardProvider));
            }
        }


        /// <summary>
        /// Looks up a shop element whose id is the product name. If one is found with a positive
        /// coin price, that price wins: an amount of 50 with a shop price of 120 gives 120.
        /// Otherwise the amount is doubled, so 50 gives 100, and this also happens when the shop
        /// price is zero or less.
        /// </summary>
        private int GetShopPriceAmount(int amount, string shopElementId)
        {
            var shopElement = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopElementId);
            if (shopElement is { })
            {
                var initialCost = shopElement.GetPrice(SoftCurrencyType.Coins);
                if (initialCost > 0)
                {
                    amount = initialCost;
                }
                else
                {
                    amount *= 2;
                }
            }
            else
            {
                amount *= 2;
            }

            return amount;
        }
    }
}
