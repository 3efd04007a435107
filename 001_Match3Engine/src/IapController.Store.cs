/*
 * The payment system of the device's store: the App Store's on Apple's platforms, Google Play's on
 * the others.
 */
using UnityEngine;

public partial class IapController
{
	static partial void CreatePaymentSystem(ref IPaymentSystem paymentSystem)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			paymentSystem = new AppStorePaymentSystem();
		}
		else
		{
			paymentSystem = new GoogleSStorePaymentSystem();
		}
	}
}
