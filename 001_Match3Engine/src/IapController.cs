/*
 * The in-app purchases: the products (IAPSettings' own and those the offers bring), the payment
 * system of the device's store, and the purchases. BuyProductID hands a product to the store; the
 * payment system reports each status change and each purchase that was paid and validated, which the
 * controller passes to the product (and so to its handler, which gives the rewards) and to the
 * buyer's callback. SourceParams names where the player opened the shop, for the purchase's records.
 * The payment system of the device's store is made in IapController.Store.cs; without one no product
 * is made and every purchase answers that the store is not initialized.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class IapController : MonoSingleton<IapController>
{
	public event Action<IapController> OnPaymentInitialized;

	private readonly Dictionary<IIapProduct, Action<IIapProduct, TXN_RESULT>> _callbacks = new Dictionary<IIapProduct, Action<IIapProduct, TXN_RESULT>>();

	private bool _initializing;

	public IAPSettings Settings { get; private set; }

	public IAPProductsStorage ProductsStorage { get; private set; }

	public IPaymentSystem PaymentSystem { get; private set; }

	public SourceParameters SourceParams { get; private set; }

	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
		Settings = Resources.Load<IAPSettings>(GameConstants.PATH_TO_IAP_SETTINGS);
		ProductsStorage = new IAPProductsStorage();
		IPaymentSystem paymentSystem = null;
		CreatePaymentSystem(ref paymentSystem);
		PaymentSystem = paymentSystem;
		if (Settings == null)
		{
			Settings = ScriptableObject.CreateInstance<IAPSettings>();
			return;
		}
		if (PaymentSystem == null)
		{
			Debug.Log("IapController: no store, no products");
			return;
		}
		foreach (IIapProductData data in Settings.GetProductsData())
		{
			if (data != null)
			{
				ProductsStorage.AddProduct(data);
			}
		}
	}

	static partial void CreatePaymentSystem(ref IPaymentSystem paymentSystem);

	public bool IsInitialized()
	{
		return PaymentSystem != null && PaymentSystem.IsInitialized();
	}

	/// <summary>
	/// Starts the store with the products known so far (the special offers' too), once.
	/// </summary>
	public void InitializePaymentSystem()
	{
		if (_initializing || PaymentSystem == null || PaymentSystem.IsInitialized())
		{
			return;
		}
		_initializing = true;
		if (GameController.HasInstance && GameController.Instance.SpecialOffers != null)
		{
			foreach (ISpecialOfferProduct offerProduct in GameController.Instance.SpecialOffers.GetSpecialOffersProducts())
			{
				ProductsStorage.AddProduct(new IAPMobileProduct(offerProduct));
			}
		}
		PaymentSystem.InitializePaymentSystem(this);
	}

	public void OnPaymentSystemInitialized()
	{
		_initializing = false;
		if (OnPaymentInitialized != null)
		{
			OnPaymentInitialized(this);
		}
	}

	/// <summary>
	/// The bank's products that the store has initialized (no offer's, no event's, no subscription), for the bank's list.
	/// </summary>
	public List<IAPProduct> GetAvaliableProducts()
	{
		List<IAPProduct> products = new List<IAPProduct>();
		foreach (IIapProduct product in ProductsStorage.GetProducts())
		{
			IAPProduct iapProduct = product as IAPProduct;
			if (iapProduct != null && iapProduct.Type == IAPProductType.BankProduct && iapProduct.IsProductInitialized()
			    && !(iapProduct is IAPMobileProduct mobileProduct && mobileProduct.ProductType == UnityEngine.Purchasing.ProductType.Subscription))
			{
				products.Add(iapProduct);
			}
		}
		return products;
	}

	public void SetSourceParams(SourceParameters sourceParams)
	{
		SourceParams = sourceParams;
	}

	public void BuyProductID(IIapProduct product, Action<IIapProduct, TXN_RESULT> callback = null)
	{
		if (product == null)
		{
			Debug.Log("BuyProductID: FAIL. No such product");
			if (callback != null)
			{
				callback(null, TXN_RESULT.OfferProductNotExist);
			}
			return;
		}
		_callbacks[product] = callback;
		if (!IsInitialized())
		{
			OnProductStatusChanged(product, TXN_RESULT.UninitializedStore);
			return;
		}
		PaymentSystem.BuyProduct(product);
	}

	public void OnProductStatusChanged(IIapProduct product, TXN_RESULT result)
	{
		if (product == null)
		{
			return;
		}
		product.ChangeTxnStatus(result);
		if (result != TXN_RESULT.Pending)
		{
			Answer(product, result);
		}
	}

	/// <summary>
	/// A purchase that the store took the money for and the server validated: the product is consumed
	/// and its handler gives its rewards; the purchase's handlers (IIapEventHandler) hear of it.
	/// </summary>
	public void OnProductPurchased(IIapProduct product, bool sandbox = false)
	{
		product.Consume(sandbox);
		IAPHistory history = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.IAPHistory;
		EventManager.Instance.Call<IIapEventHandler>(x => x.OnNewPurchaseProcessed(product, SourceParams, history.DepositsCount, history.TotalMoneySpent));
		Answer(product, TXN_RESULT.Completed);
	}

	private void Answer(IIapProduct product, TXN_RESULT result)
	{
		Action<IIapProduct, TXN_RESULT> callback;
		if (_callbacks.TryGetValue(product, out callback))
		{
			_callbacks.Remove(product);
			if (callback != null)
			{
				callback(product, result);
			}
		}
	}
}
