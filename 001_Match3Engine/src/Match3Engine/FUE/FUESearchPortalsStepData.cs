/*
 * A tutorial step that points at every portal on the board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUESearchPortalsStepData : FUESearchStepData
    {
        public override List<Vector2> GetPositions()
        {
            // The list is emptied and refilled on each call, so a list returned earlier changes
            // when this runs again.
            positions.Clear();
            foreach (Slot slot in FieldAssistant.Instance.allSlots)
            {
                if (slot.GetSubstrate<Portal>() != null)
                {
                    // The slot's centre in screen pixels; storing it as a Vector2 drops the
                    // camera's depth.
                    positions.Add(FieldCamera.WorldToScreenPoint(slot.transform.position));
                }
            }
            return positions;
        }
    }
}
