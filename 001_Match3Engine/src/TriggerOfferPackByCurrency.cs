/*
 * Trigger offer paid with in-game currency. It is unavailable while the player's balance is below
 * the price. Consuming spends the price, grants the rewards, and reports the spend and the
 * purchase to analytics. The caller's callback runs between those two reports.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/TriggerOffers/TriggerOfferPackByCurrency")]
public class TriggerOfferPackByCurrency : TriggerOfferPack, ICurrencyPriceSource, IPriceSource
{
	[SerializeField]
	private CrossCurrency _priceCurrency;

	[SerializeField]
	private int _priceAmount;

	public CrossCurrency PriceCurrency
	{
		get
		{
			return _priceCurrency;
		}
	}

	public int Price
	{
		get
		{
			return _priceAmount;
		}
	}

	public override bool IsAvailable()
	{
		// The price is checked before the base conditions, so unaffordable offers skip the
		// condition updates; a balance of 40 against a price of 50 gives false at once.
		if (GameManager.Managers.CurrencyGetter.GetCurrency(_priceCurrency) < _priceAmount)
		{
			return false;
		}
		return base.IsAvailable();
	}

	public override void OpenTriggerOfferDialog()
	{
		base.OpenTriggerOfferDialog();
		EventManager.Instance.Call(delegate(ITriggerOfferAnalytics x)
		{
			x.OnTriggerOfferCurrencyShowUp(this, this);
		});
	}

	public override void Consume(Action onConsume)
	{
		// If the spend fails, nothing further happens and onConsume is never called.
		if (GameManager.Managers.CurrencyGetter.TrySpentCurrency(_priceCurrency, _priceAmount))
		{
			TakeReward();
			EventManager.Instance.Call(delegate(IProductMovementAnalytics x)
			{
				x.TrackCurrencyMovement(_priceCurrency, _priceAmount, new ProductMovementSource
				{
					action = ProductAction.Spend,
					triggerId = TriggerId.ToString(),
					triggerSourceId = "trigger_offers"
				});
			});
			// The callback runs after rewards are granted and the spend is tracked, but before the
			// purchase analytics event.
			onConsume();
			EventManager.Instance.Call(delegate(ITriggerOfferAnalytics x)
			{
				x.OnTriggerOfferCurrencyPurchase(this, this);
			});
		}
	}
}
