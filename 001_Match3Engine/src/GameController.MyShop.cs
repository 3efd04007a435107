/*
 * GameController's shop part: the customisation catalogue's purchases (MyShop) and the secret chests'
 * roulettes (Roulette), made at the start.
 */
public partial class GameController
{
	public MyShopController MyShop { get; private set; }

	public RouletteSystem Roulette { get; private set; }

	partial void CreateShopParts()
	{
		MyShop = new MyShopController();
		Roulette = new RouletteSystem();
	}
}
