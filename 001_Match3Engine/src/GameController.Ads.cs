/*
 * GameController's part for the rewarded ads: the ads controller, started with the ads provider
 * that ships under Resources.
 */
public partial class GameController
{
	public AdsController Ads { get; private set; }

	partial void CreateAdsParts()
	{
		Ads = new AdsController();
		Ads.Init(ResourceManager.GetResource<AdmobAdsProvider>("AdmobAdsProvider"));
	}
}
