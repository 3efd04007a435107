/*
 * Where a product's view holds its reward cells.
 */
using UnityEngine;

namespace TriggerOffers
{
    public class ViewRewardRoot : MonoBehaviour
    {
        public void Add(IViewReward reward)
        {
            ((Component)reward).transform.SetParent(transform, false);
        }
    }
}
