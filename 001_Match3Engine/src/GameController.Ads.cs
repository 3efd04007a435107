/*
 * GameController's part for the rewarded ads: the ads controller, started with the ads provider
 * and the ad units of the local ads settings, both shipping under Resources; the ads' analytics
 * (AdvertisingAnalytics) hear the provider's events.
 */
public partial class GameController
{
	public AdsController Ads { get; private set; }

	partial void CreateAdsParts()
	{
		Ads = new AdsController();
		EventManager.Instance.AddHandler(UnityEngine.ScriptableObject.CreateInstance<AdvertisingAnalytics>());
		Ads.Init(ResourceManager.GetResource<AdmobAdsProvider>("AdmobAdsProvider"));
		Ads.LoadUnits(ResourceManager.GetResource<LocalAdsSettings>("LocalAdsSettings"));
	}
}
