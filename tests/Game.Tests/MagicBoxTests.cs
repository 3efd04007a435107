// The customisation catalogue's purchase as the game joins it: the confirm-purchase popup buys a lot
// with coins through GameController.MyShop; the lot is the player's and the coins' balance is saved.
using Assets.Scripts.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MagicBoxTests : GameStartFixture
    {
        public MagicBoxTests()
        {
            StartInGarden();
        }

        private static ShopElement Lot(int coins)
        {
            var data = ScriptableObject.CreateInstance<UIShopElementData>();
            data.id = "fountain_gold";
            data.shopElementType = ShopElementType.BuildingSkin;
            data.prices.Add(new UIShopElementData.Price { currencyType = SoftCurrencyType.Keys, value = 3 });
            data.prices.Add(new UIShopElementData.Price { currencyType = SoftCurrencyType.Coins, value = coins });
            return new ShopElement(data);
        }

        private static UIConfirmPurchasePopUp Confirm(ShopElement lot)
        {
            var popup = UIMainController.Instance.GetWindow<UIConfirmPurchasePopUp>(UIConstants.DIALOG_CONFIRM_PURCHASE);
            popup.OpenPopup();
            popup.SetData(lot, true);
            popup.PurchaseElement();
            EngineHost.RunFor(1f);
            return popup;
        }

        [Fact]
        public void ALotBoughtWithCoinsIsThePlayersAndItsPriceIsTakenAndSaved()
        {
            GameController.Instance.AddCoins(500);
            ShopElement lot = Lot(300);
            Assert.True(lot.Locked);

            UIConfirmPurchasePopUp popup = Confirm(lot);

            Assert.False(lot.Locked);
            Assert.True(lot.IsPurchased());
            Assert.Equal(200, GameController.Instance.GetCoins());
            Assert.False(popup.gameObject.activeInHierarchy);

            // The balance is in the saves: the next start reads it.
            EngineHost.Reset();
            Assert.Equal(200, MonoSingleton<StorageController>.Instance.Progress.Coins);
        }

        // Short of the lot's coin price: nothing is taken, the lot stays locked and the popup stays.
        [Fact]
        public void ALotDearerThanTheCoinsStaysLockedAndTakesNothing()
        {
            GameController.Instance.AddCoins(299);
            ShopElement lot = Lot(300);

            UIConfirmPurchasePopUp popup = Confirm(lot);

            Assert.True(lot.Locked);
            Assert.Equal(299, GameController.Instance.GetCoins());
            Assert.True(popup.gameObject.activeInHierarchy);
        }
    }
}
