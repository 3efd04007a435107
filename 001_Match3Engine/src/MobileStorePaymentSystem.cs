/*
 * Connects the game's IAP controller to Unity Purchasing: it registers the mobile products, starts
 * purchases and sends each purchase through server validation before confirming it to the store.
 * ProcessPurchase gets a payload from the subclass, skips payloads it has already seen, builds
 * deposit JSON and passes the item to ValidatePendingItem. That method runs one validation at a
 * time and queues the rest. A success confirms the purchase and calls ValidateNext to move on to
 * the next queued item. The store controller and extension provider are static, so every instance
 * shares the same initialization state.
 */
using System;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;
using UnityEngine.Purchasing;

public abstract class MobileStorePaymentSystem : IPaymentSystem, IStoreListener
{
    private static IStoreController _mStoreController;        // The Unity Purchasing system.
    private static IExtensionProvider _mStoreExtensionProvider; // The store-specific Purchasing subsystems.

    private IapController _iapController;

    /// <summary>
    /// Holds items waiting for validation: those that arrive while another validation is running,
    /// those whose product can't be found, and those that got a server error.
    /// </summary>
    private readonly Queue<IAPPendingItem> _pendingItems = new Queue<IAPPendingItem>();
    /// <summary>
    /// Payloads taken in during this session. Nothing removes entries, so the store delivering the
    /// same payload again returns Pending without another validation.
    /// </summary>
    private readonly List<string> _receivedPayloads = new List<string>();

    /// <summary>
    /// True while a GameServer validation call is outstanding, so that only one runs at a time.
    /// </summary>
    private bool _isValidatingNow;

    protected abstract string GetStoreName();
    protected abstract string GetPayload(string receiptString);
    protected abstract string GetPlatformName();

    protected MobileStorePaymentSystem()
    {
    }

    public int GetPaymentMethodId()
    {
        return 0;
    }

    public void InitializePaymentSystem(IapController iapController)
    {
        _iapController = iapController;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(
            StandardPurchasingModule.Instance());

        string storeName = GetStoreName();

        // Only IAPMobileProduct items are registered. Each maps its Key to its MobileKey for the
        // store name the subclass gives. The result arrives later in OnInitialized or
        // OnInitializeFailed.
        foreach (IIapProduct item in _iapController.ProductsStorage.GetProducts())
        {
            IAPMobileProduct mobileProduct = item as IAPMobileProduct;

            if (mobileProduct != null)
            {
                builder.AddProduct(mobileProduct.Key, mobileProduct.ProductType, new IDs
                {
                    { mobileProduct.MobileKey, storeName },
                });
            }
        }


        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return _mStoreController != null
               && _mStoreExtensionProvider != null;
    }

    /// <summary>
    /// Every failure is reported to the controller as a TXN_RESULT instead of being thrown. Only
    /// the path that starts a purchase opens the wait dialog, which OnPurchaseFailed or the
    /// validation callback later closes.
    /// </summary>
    public virtual void BuyProduct(IIapProduct iapProduct)
    {
        string IAPKey = iapProduct.Key;
        try
        {
            if (IsInitialized())
            {
                Product product = _mStoreController.products.WithID(IAPKey);

                if (product != null)
                {
                    if (product.availableToPurchase)
                    {
                        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("WaitBackgroundDialog");
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        _mStoreController.InitiatePurchase(product);
                    }
                    else
                    {
                        _iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.ProductUnavailableToPurchase);
                        Debug.Log(
                            "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                else
                {
                    _iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.ProductNotExist);
                }
            }
            else
            {
                _iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.UninitializedStore);
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            _iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.Exception);
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public bool IsRestorePurchasesRequired()
    {
        return false;
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on iPhone and macOS players; every other platform only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("WaitBackgroundDialog");
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = _mStoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                // The dialog closes whatever the result is. Restored transactions come back
                // through ProcessPurchase as usual with Unity Purchasing.
                ManagerLocator.Get<IDialogManager>().Close<WaitBackgroundDialog>();
                Debug.Log("RestorePurchases continuing: " + result +
                          ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public IIapProduct CreateProductByData(IIapProductData data) =>
        new IAPMobileProduct(data);

    /// <summary>
    /// Does nothing while a validation is running; otherwise it takes one item. If that item's
    /// product still can't be found, ValidatePendingItem puts it back at the tail of the queue, and
    /// nothing more happens until ValidateNext is called again.
    /// </summary>
    public void ValidateNext()
    {
        if (_isValidatingNow)
        {
            return;
        }

        if (_pendingItems.Count > 0)
        {
            IAPPendingItem item = _pendingItems.Dequeue();
            ValidatePendingItem(item);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.Log("OnInitialized: PASS");
        }

        // Overall Purchasing system, configured with products for this application.
        _mStoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        _mStoreExtensionProvider = extensions;

        // Only purchasable store products are attached to their matching IAPMobileProduct; the
        // others keep no store data. The controller is notified only after this loop.
        foreach (Product product in controller.products.all)
        {
            if (product.availableToPurchase)
            {
                string key = product.definition.id;
                var mobileProduct = _iapController.ProductsStorage.GetItemByProductKey(key) as IAPMobileProduct;

                if (mobileProduct != null)
                {
                    mobileProduct.MobileProductData = product;
                }
            }
        }

        _iapController.OnPaymentSystemInitialized();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logged: the controller is not notified, and the store fields stay unset if no
        // earlier initialization succeeded.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        ManagerLocator.Get<IDialogManager>().Close<WaitBackgroundDialog>();
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));

        // An Unknown failure on iPhone also shows the lost-connection dialog.
        if (Application.platform == RuntimePlatform.IPhonePlayer &&
            failureReason == PurchaseFailureReason.Unknown)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog",
                null,
                TypeMessage.WaitForIAPInitialized);
        }

        IIapProduct iapProduct = _iapController.ProductsStorage.GetItemByProductKey(product.definition.id);

        // A user cancel maps to Canceled and every other reason maps to Error.
        if (failureReason == PurchaseFailureReason.UserCancelled)
        {
            _iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.Canceled);
        }
        else
        {
            _iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.Error);
        }
    }

    /// <summary>
    /// Method is called by platform
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.LogFormat("       ----------       [MobileStorePaymentSystem.ProcessPurchase]:::: {0} {1} {2}",
            args.purchasedProduct.definition.id,
            args.purchasedProduct.definition.type.ToString(),
            args.purchasedProduct.availableToPurchase.ToString());

        IIapProduct iapProduct =
            _iapController.ProductsStorage.GetItemByProductKey(args.purchasedProduct.definition.id);

        // Returning Pending for an unknown product leaves the transaction open with the store, so
        // it can be delivered again.
        if (iapProduct == null)
        {
            Debug.LogFormat(
                "       ----------       [MobileStorePaymentSystem.ProcessPurchase]:::: iapProduct {0} is null. User have purchase item in pending state, but reward is absent.",
                args.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Pending;
        }

        string payload = GetPayload(args.purchasedProduct.receipt);
        // A null payload completes the transaction with the store without any validation or reward
        // from this class.
        if (payload == null)
        {
            Debug.LogErrorFormat("Purchase invalid. The client tries to deceive or something does wrong");
            return PurchaseProcessingResult.Complete;
        }

        if (_receivedPayloads.Contains(payload))
        {
            Debug.LogFormat("       ----------       [MobileStorePaymentSystem.ProcessPurchase]:::: Validate pending item {0} soon.", payload);
            return PurchaseProcessingResult.Pending;
        }

        // The payload is recorded before validation starts, so a repeat delivery during or after
        // validation is turned away above.
        _receivedPayloads.Add(payload);
        JSONObject json = GetDepositData(args.purchasedProduct, payload);
        IAPPendingItem item = new IAPPendingItem
        {
            Product = args.purchasedProduct,
            Payload = payload,
            DepositData = json
        };

        ValidatePendingItem(item);

        // Pending status is reported only when the transaction has an id.
        if (!string.IsNullOrEmpty(args.purchasedProduct.transactionID))
        {
            _iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.Pending);
        }

        // Pending in every case here: the store transaction is finished only when ConfirmPurchase
        // calls ConfirmPendingPurchase after a successful server validation.
        return PurchaseProcessingResult.Pending;
    }

    private JSONObject GetDepositData(Product product, string payload)
    {
        IIapProduct iapProduct = _iapController.ProductsStorage.GetItemByProductKey(product.definition.id);

        // Request body with the player's level, platform name, escaped receipt payload, gold fixed
        // at 0, ISO currency code and price.
        JSONObject iapData = new JSONObject(JSONObject.Type.OBJECT);

        iapData.AddField("level", MonoSingleton<GameController>.Instance.GetMatch3Level());
        iapData.AddField("platform", GetPlatformName());
        iapData.AddFieldEscaped("receipt", payload);
        iapData.AddField("gold", 0);
        iapData.AddField("iso", product.metadata.isoCurrencyCode);
        // The decimal localized price is converted to float, so 4.99 is sent as the nearest float
        // value.
        iapData.AddField("amount", Convert.ToSingle(product.metadata.localizedPrice));

        return iapData;
    }

    private void ConfirmPurchase(Product product, bool test = false)
    {
        // If the product can't be found, this only logs, and the store transaction stays pending.
        IIapProduct iapProduct = _iapController.ProductsStorage.GetItemByProductKey(product.definition.id);

        if (iapProduct == null)
        {
            AppUtils.LogToUnityServer("Cannot confirm purchase, because product is absent");
            return;
        }

        // The reward is granted through the controller before the store is told the purchase is
        // finished; test is true only for SuccessTest results.
        _iapController.OnProductPurchased(iapProduct, test);

        _mStoreController.ConfirmPendingPurchase(product);
    }

    private void ValidatePendingItem(IAPPendingItem item)
    {
        var iapProduct =
            MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(item.Product.definition.id);
        // An item is queued when another validation is running or when its product can't be found.
        if (_isValidatingNow || iapProduct == null)
        {
            _pendingItems.Enqueue(item);
            return;
        }

        // The flag is set before the server call, so items arriving in the meantime are queued
        // instead of starting a second validation.
        _isValidatingNow = true;
        
            GameServer.Instance.ValidatePurchase(item.DepositData, res =>
        {
            // The flag is cleared first so that ValidateNext in the success branch can start the
            // next item.
            _isValidatingNow = false;
            ManagerLocator.Get<IDialogManager>().Close<WaitBackgroundDialog>();

            switch(res)
            {
                case ValidationResult.Success:
                case ValidationResult.SuccessTest:
                    ConfirmPurchase(item.Product, res == ValidationResult.SuccessTest);
                    ValidateNext();
                    break;
                case ValidationResult.Error:
                    // The item is requeued but ValidateNext is not called, so the queue waits
                    // until something calls ValidateNext.
                    _pendingItems.Enqueue(item);
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog",null,TypeMessage.IAPValidationError);
                    _iapController.OnProductStatusChanged(_iapController.ProductsStorage.GetItemByProductKey(item.Product.definition.id), TXN_RESULT.InternalError);
                    break;
                case ValidationResult.Failed:
                    // Failed does not requeue or confirm the item, and its payload stays in
                    // _receivedPayloads.
                    _iapController.OnProductStatusChanged(_iapController.ProductsStorage.GetItemByProductKey(item.Product.definition.id), TXN_RESULT.Refused);
                    break;
            }
        });
    }
}
