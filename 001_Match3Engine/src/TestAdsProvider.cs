/*
 * Ads provider that reports every ad type available and, when asked to show one, logs it and
 * reports the ad closed and then viewed.
 */
using UnityEngine;

public class TestAdsProvider : IAdsProvider
{
	public void InitializeProvider()
	{
	}

	public bool IsAdAvailable(AdType type)
	{
		return true;
	}

	public void ShowAdvertising(AdType type)
	{
		Debug.LogFormat("ShowAdvertising {0}", type);
		// Close is reported before viewed, matching the order a real ad would produce.
		GameController.Instance.Ads.OnAdClosed();
		GameController.Instance.Ads.OnAdViewed();
	}
}
