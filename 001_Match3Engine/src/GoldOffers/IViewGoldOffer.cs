/*
 * Gold offer view contract: it returns an array of product view roots for a list of products, and
 * it exposes a timer and a close event carrying the view.
 */
using System;
using System.Collections.Generic;
using TriggerOffers;

namespace GoldOffers
{
    public interface IViewGoldOffer
    {
        event Action<IViewGoldOffer> OnCloseButtonClickEvent;

        IViewGoldOfferProductRoot[] GetViewProducts(List<IGoldOfferProduct> products);
        IViewTimer Timer { get; }
        ViewTimerUpdater TimerUpdater { get; }
        void CloseView();
    }
}
