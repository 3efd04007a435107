/*
 * Cross-promo event item with no behavior of its own, creatable as an asset.
 */
using UnityEngine;



[CreateAssetMenu(menuName = "SpecialEvent/MoreGamesEventItem")]
public class MoreGamesEventItem : CrossPromoEventItem
{

}
