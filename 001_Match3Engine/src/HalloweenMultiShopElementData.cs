/*
 * Shop element data that carries a nested array of further element data.
 */
using UnityEngine;

public class HalloweenMultiShopElementData : UIShopElementData
{
	[Header("HalloweenMultiShopElementData")]
	public UIShopElementData[] data;
}
