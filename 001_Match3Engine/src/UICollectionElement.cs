/*
 * A lot of the wardrobe's list (UIWardrobeContainer): its picture, its locked state and, on a click,
 * the lot's own action (ShopElement.OnIconSkinClick: the preview of an owned lot, the purchase of one
 * not owned).
 */
using UnityEngine;

public class UICollectionElement : UILockedObject
{
	protected override void OnOriginSet()
	{
		base.OnOriginSet();
		ShopElement lot = CastOrigin<ShopElement>();
		if (lot != null)
		{
			ChangeSprite(lot.SkinId);
		}
	}

	public override void OnIconSkinClick()
	{
		base.OnIconSkinClick();
		ShopElement lot = CastOrigin<ShopElement>();
		if (lot != null)
		{
			lot.OnIconSkinClick();
		}
	}
}
