/*
 * Step data that finds match-3 field slots by tag: it searches allChips for chips whose
 * ContainsTag matches _slotTag and reports each chip's parentSlot. GetPosition returns only the
 * first match, or Vector2.zero when none exists. The other two methods collect every match, as
 * positions or as slot objects.
 */
using Assets.Scripts.Cutscene;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    [System.Serializable]
    public class FUESearchSlotByTagData : FUESearchItemStepData
    {
        [SerializeField] private string _slotTag;

        public override Vector2 GetPosition()
        {
            Chip chip = GameManager.Match3Module.FieldManager.Match3Field.allChips.Find(x => x.ContainsTag(_slotTag));
            return chip != null ? chip.parentSlot.GetPosition() : Vector2.zero;
        }

        public List<Vector2> GetAllSlotsPositions()
        {
            List<Vector2> resultForecastPositions = new List<Vector2>();
            // FindAll returns an empty list when no chip carries the tag, so the result is then
            // empty.
            List<Chip> resultChip = GameManager.Match3Module.FieldManager.Match3Field.allChips.FindAll(x => x.ContainsTag(_slotTag));
            resultChip.ForEach(x => resultForecastPositions.Add(x.parentSlot.GetPosition()));
            return resultForecastPositions ?? new List<Vector2>();
        }

        public List<Slot> GetAllSlots()
        {
            List<Slot> resultForecastPositions = new List<Slot>();
            List<Chip> resultChip = GameManager.Match3Module.FieldManager.Match3Field.allChips.FindAll(x => x.ContainsTag(_slotTag));
            resultChip.ForEach(x => resultForecastPositions.Add(x.parentSlot));

            return resultForecastPositions ?? new List<Slot>();
        }
    }
}
