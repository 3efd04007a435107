/*
 * Trigger offer bought as an in-app purchase. Consume stores the caller's callback, registers this
 * asset as the product's handler and starts the purchase. The store later calls
 * OnProductPurchased, which grants rewards, runs the stored callback, records the purchase in
 * history and notifies open windows. Status changes are only forwarded to analytics.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/TriggerOffers/TriggerOfferPackByIap")]
public class TriggerOfferPackByIap : TriggerOfferPack, IIapProductHandler, IIapPriceSource, IPriceSource
{
	[SerializeField]
	private string _iapProductKey;

	private Action _consumeAction;

	public IIapProduct IapProduct
	{
		get
		{
			// Looked up by key on every access.
			return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(_iapProductKey);
		}
	}

	public override bool IsAvailable()
	{
		// A missing or uninitialized product makes the offer unavailable before any condition is
		// evaluated.
		if (IapProduct == null || !IapProduct.IsProductInitialized())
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
			x.OnTriggerOfferIapShowUp(this, this);
		});
	}

	public override void Consume(Action onConsume)
	{
		// Stored before the purchase starts because OnProductPurchased invokes it later; a second
		// Consume replaces the earlier callback.
		_consumeAction = onConsume;
		IapProduct.SetHandler(this);
		MonoSingleton<IapController>.Instance.BuyProductID(IapProduct);
	}

	public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
	{
		EventManager.Instance.Call(delegate(ITriggerOfferAnalytics x)
		{
			x.OnTriggerOfferIapPurchase(this, result, this);
		});
	}

	public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
	{
		TakeReward();
		_consumeAction();
		MonoSingleton<StorageController>.Instance.IAPHistory.AddNewPurchase(iapProduct, MonoSingleton<IapController>.Instance.SourceParams);
		UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs
		{
			eventType = UIEventType.ProductPurchased
		});
	}
}
