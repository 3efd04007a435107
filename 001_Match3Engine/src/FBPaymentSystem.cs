using System.Collections.Generic;

/// <summary>
/// Payments made through Facebook. Facebook's payments reach the game through the game server's
/// check: each is kept under its id until it is consumed; nothing is granted unless the server has
/// it as a completed payment for a product the storage knows, and a purchase started here is not
/// paid (no Facebook payment dialog runs in this build), so it is refused.
/// </summary>
public class FBPaymentSystem : IPaymentSystem
{
	private IapController _iapController;
	private bool _initialized;
	private readonly Dictionary<string, FBPayment> _payments = new Dictionary<string, FBPayment>();

	public void InitializePaymentSystem(IapController iapController)
	{
		_iapController = iapController;
		_initialized = true;
		_iapController.OnPaymentSystemInitialized();
	}

	public bool IsInitialized()
	{
		return _initialized;
	}

	public void BuyProduct(IIapProduct iapProduct)
	{
		_iapController.OnProductStatusChanged(iapProduct, TXN_RESULT.Refused);
	}

	public bool IsRestorePurchasesRequired()
	{
		return false;
	}

	public void RestorePurchases()
	{
	}

	public IIapProduct CreateProductByData(IIapProductData data)
	{
		return new FBProduct(data);
	}

	public int GetPaymentMethodId()
	{
		return 1;
	}

	public void CheckPaymentsOnServer(List<FBPaymentDTO> paymentsData)
	{
		if (paymentsData == null)
		{
			return;
		}

		foreach (var dto in paymentsData)
		{
			if (dto == null || string.IsNullOrEmpty(dto.id) || _payments.ContainsKey(dto.id))
			{
				continue;
			}

			var payment = new FBPayment(dto.id) { Status = FBPaymentStatus.NotConsumed };
			_payments.Add(dto.id, payment);

			if (dto.status != "completed" || dto.items == null)
			{
				continue;
			}

			foreach (var item in dto.items)
			{
				var product = _iapController.ProductsStorage.GetItemByProductKey(item.product);
				if (product != null)
				{
					_iapController.OnProductPurchased(product, dto.test != 0);
				}
			}
			payment.Status = FBPaymentStatus.ConsumedOnClient;
		}
	}
}
