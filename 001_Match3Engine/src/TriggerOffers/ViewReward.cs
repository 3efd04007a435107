/*
 * A reward's cell in an offer's view: its picture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TriggerOffers
{
    public class ViewReward : MonoBehaviour, IViewReward
    {
        [SerializeField]
        private Image _icon;

        public void SetSprite(Sprite sprite)
        {
            _icon.sprite = sprite;
        }
    }
}
