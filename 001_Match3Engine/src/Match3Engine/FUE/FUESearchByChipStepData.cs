/*
 * A tutorial step that points at every chip of one colour on the board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUESearchByChipStepData : FUESearchStepData
    {
        public int chipId;

        public override List<Vector2> GetPositions()
        {
            positions.Clear();
            foreach (Slot slot in FieldAssistant.Instance.allSlots)
            {
                Chip chip = slot.GetChip();
                if (chip != null && chip.id == chipId)
                {
                    positions.Add(FieldCamera.WorldToScreenPoint(slot.transform.position));
                }
            }
            return positions;
        }
    }
}
