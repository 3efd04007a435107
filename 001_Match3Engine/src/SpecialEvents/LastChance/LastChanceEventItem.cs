/*
 * Runs a trigger offer event that shows one gold offer in a dialog. The current offer is picked by
 * its saved id, falling back to the first available offer. Its id lives in _currentOfferId, which
 * ApplyData loads from the event's save item and UpdateData writes back. When the event starts or
 * its icon is clicked, ShowOfferDialog queues the dialog, wires a view builder and controller to
 * it, and sends a show-up analytics call naming the unconsumed products. Outside GardenScene, the
 * start path first shows a redirect dialog and opens the offer only through that dialog's
 * callback.
 */
using System.Linq;
using GameDevWare.Serialization;
using GoldOffers;
using TriggerOffers;
using UnityEngine;

namespace SpecialEvents.LastChance
{
    [CreateAssetMenu(fileName = "LastChanceEventItem", menuName = "SpecialEvent/LastChance/LastChanceEventItem" )]
    public class LastChanceEventItem : TriggerOfferEvent<GoldOfferEventDto>
    {
        [SerializeField]
        private GoldOfferViewProviderContext _goldOfferViewContext;

        /// <summary>
        /// Id of the offer being shown; it is kept across sessions under the save key
        /// MultiOfferCurrentPackIndex.
        /// </summary>
        private int _currentOfferId;
        
        #region public Interface

        public override void OnIconClick()
        {
            var offer = GetCurrentOffer();
            // The id is stored before showing, so a later save points at the offer the player
            // actually saw.
            _currentOfferId = offer.Id;
            
            ShowOfferDialog(offer);
        }

        public override bool IsAvailable()
        {
            var baseCondition = base.IsAvailable();
            if (!baseCondition)
            {
                return false;
            }
            var offer = GetCurrentOffer();
            // True only when an offer exists, every product in it is available and at least one
            // product is not yet consumed. An offer with no products fails the last check, because
            // Any on an empty list is false.
            var allProductsAvailable = offer != null 
                                       && offer.AllProducts.All(x => x.Available());
            return allProductsAvailable && offer.AllProducts.Any(x => !x.IsConsumed());
        }

        public override void ApplyData(SpecialEventSaveItem eventItem)
        {
            base.ApplyData(eventItem);
            _currentOfferId = eventItem.GetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex);
        }

        public override void UpdateData(SpecialEventSaveItem eventItem)
        {
            base.UpdateData(eventItem);
            eventItem.SetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex, _currentOfferId);
        }

        #endregion
        
        #region internal

        private GoldOffer GetCurrentOffer()
        {
            GoldOffer offer = null;
            if (Data != null)
            {
                // The saved offer wins even when it is no longer available; only when no offer has
                // that id does the code fall back to the first available one. The result is null
                // when Data is null or nothing matches.
                offer = Data.Offers.FirstOrDefault(x => _currentOfferId == x.Id);
                if (offer is null)
                {
                    offer = Data.Offers.FirstOrDefault(x => x.Available());
                }
            }
            return offer;
        }
        
        private void ShowOfferDialog(GoldOffer offer, bool auto = false)
        {
            // The same 1 or 0 flag goes both to the dialog open call and to analytics.
            var autoOpen = auto ? 1 : 0;
            ManagerLocator.Get<IDialogManager>().OpenInQueue<LastChanceOfferDialog>(offer.ViewAsset, null, 
                this, autoOpen);
            // Fetched by the same view asset key right after queuing, so the builder and
            // controller bind to that dialog instance.
            var dialog = ManagerLocator.Get<IDialogManager>()
                .GetDialog<LastChanceOfferDialog>(offer.ViewAsset);
            var viewBuilder = new LastChanceViewBuilder(offer, dialog, _goldOfferViewContext);
            var controller = new GoldOfferController(offer, dialog, this, viewBuilder);

            controller.ShowView();
            // Names are joined with a trailing comma: products A and B give "A,B,". The string
            // stays empty when every product is consumed.
            var prizeShowed = string.Empty;
            var  notConsumedProducts= offer.AllProducts.FindAll(x => !x.IsConsumed());
            for (var i = 0; i < notConsumedProducts.Count; i++)
            {
                prizeShowed += notConsumedProducts[i].Name + ",";
            }
            EventManager.Instance.Call<SpecialEvents.Analytics.ILastChanceAnalytics>(x => x.OnLastChanceOfferShowUp(prizeShowed,GetSecondsLeft(), autoOpen));
        }
        
        #endregion
        protected override void OnStartEvent()
        {
            base.OnStartEvent();
            var offer = GetCurrentOffer();
            // The id is saved at start so later icon clicks and saves refer to this offer.
            _currentOfferId = offer.Id;
            // The scene name is compared exactly with "GardenScene"; any other scene takes the
            // redirect path.
            if (!GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
            {
                // The lambda captures the offer picked now. The redirect dialog runs it later and
                // shows the offer as auto-opened.
                var eventRedirect = new EventRedirectToScene(() => { ShowOfferDialog(offer, true); }, false);
                var message = Language.Get("Island.Event.Is.Not.Available.On.Scene", "Common");
                ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("RedirectToSceneDialog"
                    , null, eventRedirect, message);
            }
            else
            {
                ShowOfferDialog(offer, true);
            }   
        }
    }
}
