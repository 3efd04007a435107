/*
 * Serializable data classes for steps, layered by what each level adds. Steps with additional
 * items carry two lists, one of items and one of offsets. Search-item steps must report a target
 * position: most resolve it at call time from HUD elements reached through
 * LevelLoadController.Instance, while the slot variant returns a serialized position. Slot steps
 * store a center slot, a near slot and a list of available slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Match3Engine.FUE
{
    [Serializable]
    public abstract class FUEWithAdditionalItemsStepData : FUEBaseStepData
    {
        public List<AdditionalItem> additionalItems = new List<AdditionalItem>();
        public List<Vector2> additionalItemsOffset = new List<Vector2>();
    }

    [Serializable]
    public abstract class FUESearchItemStepData : FUEWithAdditionalItemsStepData
    {
        public abstract Vector2 GetPosition();
    }

    [Serializable]
    public class FUESearchSwapStepData : FUESearchItemStepData
    {
        public override Vector2 GetPosition()
        {
            // TransformPoint maps the button rect's local center to world space; the Vector3
            // result loses its z when returned as a Vector2.
            var manager = LevelLoadController.Instance;
            var swapRect = manager.HUDGetter.SwapBoosterButton.Rect;
            return swapRect.TransformPoint(swapRect.rect.center);
        }
    }

    [Serializable]
    public class FUESearchEnergyBarStepData : FUESearchItemStepData
    {
        public override Vector2 GetPosition()
        {
            var manager = LevelLoadController.Instance;
            // Targets the rainbow rect of the energy bar slider, using the same center-to-world
            // conversion.
            var progress = manager.HUDGetter.EnergyBarSlider.rainbow;
            return progress.TransformPoint(progress.rect.center);
        }
    }

    [Serializable]
    public class FUESearchRakeStepData : FUESearchItemStepData
    {
        public override Vector2 GetPosition()
        {
            var manager = LevelLoadController.Instance;
            var swapRect = manager.HUDGetter.HammerBoosterButton.Rect;
            return swapRect.TransformPoint(swapRect.rect.center);
        }
    }

    [Serializable]
    public class FUESearchTaskPanelStepData : FUESearchItemStepData
    {
        public int id;
        public override Vector2 GetPosition()
        {
            // The slot position for id comes from the HUD; returning it as a Vector2 drops the z
            // component.
            Vector3 slotPos = (Vector3)LevelLoadController.Instance.HUDGetter.GetCollectPanelSlotPos(id);
            return slotPos;
        }
    }

    [Serializable]
    public class FUESearchSlotItemStepData : FUESearchItemStepData
    {
        [SerializeField]
        protected Vector2 slotPosition = new Vector2();

        public override Vector2 GetPosition()
        {
            return slotPosition;
        }
    }

    [Serializable]
    public class FUESlotStepData : FUEWithAdditionalItemsStepData
    {
        public Vector2 centerSlot = new Vector2();
        public Vector2 nearSlot = new Vector2();
        public List<Vector2> availSlots;
    }

    [Serializable]
    public class FUESimpleWithAdditionalItemsStepData : FUEWithAdditionalItemsStepData
    {

    }

    public abstract class FUESearchStepData : FUEWithAdditionalItemsStepData
    {
        public Vector2 arrowPivot;
        public Vector3 arrowRotation = Vector3.zero;

        protected List<Vector2> positions = new List<Vector2>();

        /// <summary>
        /// Returns the stored list itself, so changes a caller makes to it also affect this step.
        /// </summary>
        public virtual List<Vector2> GetPositions()
        {
            return positions;
        }
    }

    [Serializable]
    public class FUESimpleStepData : FUEBaseStepData
    {

    }
}
