/*
 * Defines a purchasable offer event and its event part. The item becomes available only after
 * LaunchEvent, which builds start and end times from the current time and eventDuration, loads
 * them as server settings and refreshes the events. It stays available until the event ends, no
 * pack qualifies, or the offer is bought. The part picks the offered pack from an ordered list of
 * condition and pack pairs and records the purchase. The launched and purchased flags are kept in
 * the event's save item.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using System.Collections.Generic;
using Tools;
using UnityEngine;


namespace TournamentOffer
{
    [CreateAssetMenu(fileName = "TournamentOfferEventItem", menuName = "SpecialEvent/TournamentOfferEventItem")]
    public class TournamentOfferEventItem : SpecialEventItem
    {
        private TournamentOfferPart _eventPart;

        /// <summary>
        /// Calls GetAvailablePack, which updates pack conditions, so checking availability also
        /// refreshes them.
        /// </summary>
        public override bool IsAvailable()
        {
            return isLaunched && !IsEventEnd() && EventPart.GetAvailablePack() != null && !EventPart.Purchased;
        }

        public int eventDuration;
        public bool isLaunched;

        public TournamentOfferPart EventPart
        {
            get
            {
                if (_eventPart == null)
                {
                    _eventPart = GetPart<TournamentOfferPart>();
                }
                return _eventPart;
            }
        }

        public void LaunchEvent()
        {
            // Both times are scaled by 1000 after adding the duration: a current time of 100 with
            // eventDuration 60 gives start 100000 and end 160000.
            SpecialEventDTO dto = new SpecialEventDTO
            {
                id = id,
                start = DateTimeUtils.GetCurrentTime() * 1000,
                end = (DateTimeUtils.GetCurrentTime() + eventDuration) * 1000,
            };

            // The event is looked up again by its own id through the event list, and that instance
            // receives the settings.
            SpecialEventItem item = GameController.Instance.SpecialEvents.GetSpecialItemById(id);
            item.LoadServerSettings(dto);

            isLaunched = true;

            GameController.Instance.SpecialEvents.UpdateEvents();
        }
        public override void ApplyData(SpecialEventSaveItem eventItem)
        {
            base.ApplyData(eventItem);
            isLaunched = eventItem.isLaunched;
        }

        public override void UpdateData(SpecialEventSaveItem eventItem)
        {
            base.UpdateData(eventItem);
            eventItem.isLaunched = isLaunched;
        }
    }

    [NodeGroup("TournamentOffer")]
    public class TournamentOfferPart : EventPart
    {
        [SerializeField]
        private List<ConditionPackData> _packs;

        [Header("Test")]

        [SerializeField]
        private bool _getPackByIndex;

        [SerializeField]
        private int _packIndex;

        private bool _purchased;

        public bool Purchased => _purchased;

        public List<ConditionPackData> Packs => _packs;

        public override void OnInit()
        {
        }

        public Products.ProductRewardPack GetAvailablePack()
        {
            // Outside Production, the test flag forces the pack at _packIndex regardless of
            // conditions.
            if (_getPackByIndex && ResourceManager.GetGeneralSettings().environment != GeneralSettings.Environment.Production)
            {
                ConditionPackData data = _packs[_packIndex];
                return data.pack;
            }
            else
            {
                // Returns the first pack in list order whose condition is null or reports true
                // after Update; an empty list or no passing condition gives null.
                for (int i = 0; i < _packs.Count; i++)
                {
                    if (_packs[i].condition != null)
                    {
                        _packs[i].condition.Update();
                        if (_packs[i].condition.GetState())
                        {
                            return _packs[i].pack;
                        }
                    }
                    else
                    {
                        return _packs[i].pack;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Writes the flag into the stored special-event data right away, so the purchase persists.
        /// </summary>
        public void OnProductPurchased()
        {
            _purchased = true;
            EventItem.UpdateData(StorageController.Instance.SavesData.SpecialEvents);
        }

        #region safe
        /// <summary>
        /// Each new start of the event clears the purchase, so the offer can be bought again; the
        /// flag is saved in the save item's rewardReceived field.
        /// </summary>
        public override void StartEvent()
        {
            _purchased = false;
        }

        public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
        {
            base.ApplyData(specialEventSaveItem);
            _purchased = specialEventSaveItem.rewardReceived;
        }

        public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
        {
            base.UpdateData(specialEventSaveItem);
            specialEventSaveItem.rewardReceived = _purchased;
        }
        #endregion
    }
}
