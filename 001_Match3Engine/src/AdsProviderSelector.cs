/*
 * Spreads ad impressions across several configured providers by weight, while acting as a single
 * IAdsProvider itself. Initialize, OnApplicationPause and Unitialize pass straight through to each
 * provider in array order. ShowAdvertising keeps only the providers that have an ad ready and a
 * weight entry for the location. It then picks one with the stored count of ads viewed, taken
 * modulo their summed weights.
 */
using UnityEngine;


using System.Linq;

using Assets.Scripts.Core;

[CreateAssetMenu(
	fileName = "AdsProviderSelector",
	menuName = "Ads/AdsProviderSelector")]
public class AdsProviderSelector : ScriptableObject, IAdsProvider
{
	[SerializeField]
	private Provider[] _providers;

	private IAdsProvider CurrentAdsProvider
	{
		get;
		set;
	}

	public void Initialize()
	{
		for (var i = 0; i < _providers.Length; i++)
		{
			_providers[i].ThisProvider.Initialize();
		}
	}

	public bool IsAdAvailable(AdType type, AdLocation location)
	{
		// An ad counts as available only when one provider both has an ad ready and lists a weight
		// for this location.
		return _providers.Any(x => x.ThisProvider.IsAdAvailable(type, location) && x.weights.Any(y => y.location == location));
	}

	public void OnApplicationPause(bool isPaused)
	{
		for (var i = 0; i < _providers.Length; i++)
		{
			_providers[i].ThisProvider.OnApplicationPause(isPaused);
		}
	}

	public void ShowAdvertising(AdType type, AdLocation location)
	{
		var providersBuf = _providers.Where(x => x.ThisProvider.IsAdAvailable(type, location) 
		                                         && x.weights.Any(y => y.location == location))
		                             .ToList();

		if (providersBuf.Count == 0)
		{
			return;
		}

		// Only the first weight entry per location counts. With eligible weights 3 and 1 and
		// AdsViews 6, the index is 6 % 4 = 2, which is below the first running total of 3, so the
		// first provider shows; AdsViews 7 gives 3, which falls in the second provider's range.
		var currentIdOfOpenedAds = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.AdsViews % providersBuf.Sum(x => x.weights.First(y => y.location == location).weight);

		var startFrom = 0;

		for (var i = 0; i < providersBuf.Count; i++)
		{
			startFrom += providersBuf[i].weights.First(y => y.location == location).weight;
			
			if (currentIdOfOpenedAds < startFrom)
			{
				providersBuf[i].ThisProvider.ShowAdvertising(type, location);

				return;
			}
		}
	}

	public void Unitialize()
	{
		for (int i = 0; i < _providers.Length; i++)
		{
			_providers[i].ThisProvider.Unitialize();
		}
	}
}

[System.Serializable]
public struct Provider
{
	[Validate(typeof(IAdsProvider))]
	public ScriptableObject so;

	/// <summary>
	/// Null when the assigned asset does not implement IAdsProvider.
	/// </summary>
	public IAdsProvider ThisProvider => so as IAdsProvider;

	public ProviderWeight[] weights;
}
