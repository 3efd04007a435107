/*
 * GameController's shop part: the customisation catalogue's purchases (MyShop), made at the start.
 */
public partial class GameController
{
	public MyShopController MyShop { get; private set; }

	partial void CreateShopParts()
	{
		MyShop = new MyShopController();
	}
}
