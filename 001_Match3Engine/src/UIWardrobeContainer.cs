/*
 * The wardrobe's list of the magic box's lots that dress or customise the garden (buildings and their
 * skins, pets and the characters' and pets' skins), one UICollectionElement a lot.
 */
using System.Linq;

public class UIWardrobeContainer : UIContainerWithPool<UILockedObject, BaseLockedObject>
{
	protected override string GetKey(BaseLockedObject origin)
	{
		return origin.Id;
	}

	public override void UpdateContainer()
	{
		foreach (ShopElement lot in MonoSingleton<GameController>.Instance.MagicBox.GetAllShopElements().Where(x => x.shopElementType != ShopElementType.Multi))
		{
			UILockedObject element = Contains(lot) ? GetByOrigin(lot) : Add(lot);
			element.ParentContainer = this;
			element.UpdateImage();
		}
		base.UpdateContainer();
	}
}
