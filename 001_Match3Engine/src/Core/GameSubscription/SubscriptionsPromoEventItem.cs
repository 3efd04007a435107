/*
 * Empty special-event asset type, creatable from the editor asset menu.
 */
using UnityEngine;

namespace Core.GameSubscription
{
    [CreateAssetMenu(menuName = "SpecialEvent/SubscriptionPromo")]
    public class SubscriptionsPromoEventItem : SpecialEventItem
    {
    }
}
