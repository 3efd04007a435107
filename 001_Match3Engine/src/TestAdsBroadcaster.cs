/*
 * Test ad broadcaster that always reports an ad as available and caches nothing. When shown, it
 * immediately reports a close and then a view, each with argument 0.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TestAdsBroadcaster", menuName = "Ads/TestAdsBroadcaster")]
public class TestAdsBroadcaster : ScriptableObject, IAdsBroadcaster, IAdsPlacement
{
	public bool IsAdAvailable() => true;

	public void ShowAdvertising() {
		Debug.Log("ShowAdvertising");
		GameController.Instance.Ads.OnAdClosed(0);
		GameController.Instance.Ads.OnAdViewed(0);
	}

	public void CacheAdvertising() { }
}
