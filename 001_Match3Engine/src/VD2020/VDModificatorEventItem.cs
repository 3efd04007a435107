/*
 * Trigger-offer event that, when started with a positive modDuration, looks up the special item
 * named by Data.eventId and, if it implements IModicatorHandler, activates the modifier on it
 * under a fixed key string. Its availability is further gated by the paired event _pairEventId.
 */
using TriggerOffers;
using UnityEngine;

namespace VD2020
{
    [CreateAssetMenu(menuName = "SpecialEvent/VD2020/VDX2EventItem")]
    public class VDModificatorEventItem : TriggerOfferEvent<ModificatorDTO>
    {
        [SerializeField] private string _pairEventId;


        protected override void OnStartEvent()
        {
            base.OnStartEvent();
            if (Data.modDuration > 0)
            {
                IModicatorHandler mod = GameController.Instance.SpecialEvents.GetSpecialItemById(Data.eventId) as IModicatorHandler;

                if (mod != null)
                {
                    mod.ActivateModificator(Data, "weakdaysX2");
                }
            }
        }

        /// <summary>
        /// If _pairEventId resolves to a VDEventItem, this event also needs that one to be
        /// available and started by the user; otherwise only the base check applies.
        /// </summary>
        public override bool IsAvailable()
        {
            VDEventItem parentEvent = GameController.Instance.SpecialEvents.GetSpecialItemById(_pairEventId) as VDEventItem;

            if (parentEvent != null)
            {
                bool parentAvailable = parentEvent.IsAvailable() && parentEvent.IsUserStartEvent();
                return base.IsAvailable() && parentAvailable;
            }

            return base.IsAvailable();
        }
    }
}
