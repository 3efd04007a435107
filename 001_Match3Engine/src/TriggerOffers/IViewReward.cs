/*
 * The view of one reward of an offer: a cell that shows the reward's picture.
 */
using UnityEngine;

namespace TriggerOffers
{
    public interface IViewReward
    {
        void SetSprite(Sprite sprite);
    }
}
