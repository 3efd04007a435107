/*
 * A way to break the piggy bank: a store purchase (the product of its balance's IapProductKey) that
 * is active for the segments it names (all, when it names none). Ready to buy per its kind
 * (IsReadyToBuy); bought, it gives its coins (GetReward: all the piggy bank holds, up to its top),
 * keeps the purchase in IAPHistory and empties the piggy bank. Its texts (LocalizationInfo) read
 * the piggy bank's coins and the balance's limits.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

public abstract class PiggyBankBuyIapEventPart : EventPart, IIapProductHandler
{
	[Serializable]
	public class PiggyBankLocalizationInfo
	{
		[SerializeField] private string _mainDescriptionKey;
		[SerializeField] private string _confirmDescriptionKey;
		[SerializeField] private string _sheet = "Common";

		public int Current { get; set; }
		public PiggyBank.Balance Balance { get; set; }

		public string MainDescription { get { return Format(_mainDescriptionKey); } }
		public string ConfirmDescription { get { return Format(_confirmDescriptionKey); } }

		private string Format(string key)
		{
			return string.Format(Language.Get(key, _sheet), Current, Balance.MinValue, Balance.MaxValue);
		}
	}

	[SerializeField] protected PiggyBank.Balance _balance;
	[SerializeField] protected List<int> _segmentIds = new List<int>();
	[SerializeField] protected int _multipler = 1;
	[SerializeField] protected PiggyBankLocalizationInfo _localizationInfo = new PiggyBankLocalizationInfo();

	public PiggyBankEventItem PiggyBankEventItem { get { return (PiggyBankEventItem)EventItem; } }
	public PiggyBank.Balance CurrentBalance { get { return _balance; } }
	public int Multipler { get { return _multipler; } }
	public PiggyBankLocalizationInfo LocalizationInfo { get { return _localizationInfo; } }

	public bool IsActive
	{
		get
		{
			if (_segmentIds.Count == 0)
			{
				return true;
			}
			PiggyBank.Segment segment = PiggyBankEventItem.GetCurrentSegment();
			return segment != null && _segmentIds.Contains(segment.Id);
		}
	}

	public abstract bool IsReadyToBuy { get; }

	public IIapProduct IapProduct
	{
		get { return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(_balance.IapProductKey); }
	}

	public override void OnInit()
	{
	}

	public virtual CoinsReward GetReward()
	{
		return new CoinsReward(PiggyBankEventItem.Balance);
	}

	public void BuyIapProduct(Action<IIapProduct, TXN_RESULT> callback = null)
	{
		IIapProduct product = IapProduct;
		if (product != null)
		{
			product.SetHandler(this);
		}
		MonoSingleton<IapController>.Instance.BuyProductID(product, callback);
	}

	public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
	{
	}

	public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
	{
		GetReward().ReceiveReward(new RecieveRewardData { type = RewardSourceType.Purchase });
		MonoSingleton<StorageController>.Instance.IAPHistory.AddNewPurchase(iapProduct, MonoSingleton<IapController>.Instance.SourceParams);
		PiggyBankEventItem.Balance = 0;
		PiggyBankEventItem.ClearCurrentSegment();
		PiggyBankEventItem.ResetData();
		UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.ProductPurchased });
	}
}
