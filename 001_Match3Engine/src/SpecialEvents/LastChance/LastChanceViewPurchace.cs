/*
 * A purchase view whose extra price text goes to a format setter; the builder passes one string,
 * the shop price.
 */
using TriggerOffers;
using UnityEngine;

namespace SpecialEvents.LastChance
{
    public class LastChanceViewPurchace : ViewPurchase
    {

        [SerializeField]
        private FormatTextSetter _shopPriceTextSetter;


        public override void SetAdditionalPriceText(params string[] args)
        {
            _shopPriceTextSetter.SetText(args);
        }
    }
}
