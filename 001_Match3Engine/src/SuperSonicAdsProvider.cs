/*
 * Singleton ads provider whose handlers mostly write debug logs when DebugMode is on. The close
 * and availability handlers also notify GameController's Ads so ad state refreshes.
 * InitializeProvider runs its body once per instance, guarded by _initCalled, and logs the device
 * id and configured app key it would start with.
 */
using UnityEngine;

public class SuperSonicAdsProvider : MonoSingleton<SuperSonicAdsProvider>, IAdsProvider
{
	/// <summary>
	/// Set by the first InitializeProvider call; later calls return immediately.
	/// </summary>
	private bool _initCalled;

	/// <summary>
	/// Base initialization runs first so the singleton is set up before logging.
	/// </summary>
	protected override void Init()
	{
		base.Init();
		
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("Supersonic.Agent.start");
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnApplicationPause(bool isPaused)
	{
	}

	private void OnRewardedVideoInitSuccess()
	{
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("SUPERSONIC::OnRewardedVideoInitSuccess");
	}

	private void OnVideoRewardedVideoAdOpened()
	{
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("SUPERSONIC::OnVideoRewardedVideoAdOpened");
	}

	/// <summary>
	/// OnAdClosed runs before UpdateAds, so the close is recorded before availability is refreshed.
	/// </summary>
	private void OnVideoRewardedVideoAdClosed()
	{
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("SUPERSONIC::OnVideoRewardedVideoAdClosed");
		GameController.Instance.Ads.OnAdClosed();
		GameController.Instance.Ads.UpdateAds();
	}

	/// <summary>
	/// Any availability change, true or false, triggers a refresh.
	/// </summary>
	private void OnVideoAvailabilityChanged(bool available)
	{
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("SUPERSONIC::OnVideoAvailabilityChanged " + available);
		GameController.Instance.Ads.UpdateAds();
	}

	private void OnVideoStart()
	{
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("SUPERSONIC::OnVideoStart");
	}

	private void OnVideoEnd()
	{
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("SUPERSONIC::OnVideoEnd");
	}

	public void InitializeProvider()
	{
		if (_initCalled)
		{
			return;
		}

		_initCalled = true;

		// The device's unique identifier serves as the application user id.
		string applicationUserId = SystemInfo.deviceUniqueIdentifier;
		string appKey = ResourceManager.GetAdsSettings().SuperSonicAppKey;
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("Try to initialize supersonic rewarded video: " + applicationUserId + " " + appKey);
	}

	public bool IsAdAvailable(AdType type)
	{
		return false;
	}

	public void ShowAdvertising(AdType type)
	{
	}
}
