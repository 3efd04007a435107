/*
 * Test ad broadcaster whose availability is re-rolled on each CacheAdvertising call. Showing an ad
 * immediately reports a close and then a view to the game's ads controller.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RandomTestAdsBroadcaster", menuName = "Ads/RandomTestAdsBroadcaster")]
public class RandomTestAdsBroadcaster : ScriptableObject, IAdsBroadcaster, IAdsPlacement
{
	[SerializeField] private bool _availability = false;

	public void CacheAdvertising() {
		// Random.value lies between 0 and 1, so about half of the calls make an ad available.
		_availability = Random.value > 0.5f;
	}

	public bool IsAdAvailable() => _availability;

	public void ShowAdvertising()
	{
		Debug.Log("ShowAdvertisingRandom");
		GameController.Instance.Ads.OnAdClosed(0);
		GameController.Instance.Ads.OnAdViewed(0);
	}
}
