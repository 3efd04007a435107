/*
 * Guides the player through one specific swap on the board. InitSlots prepares centerSlot,
 * nearSlot and availSlots, and colliders then stay on only for the available slots. The mask
 * centres on centerSlot, and the extra items sit at the UI midpoint of the pair. A SwapChecker
 * delegate on AnimationAssistant allows only swaps between available slots, and BlockNearSlots
 * locks the pair's neighbours until SetSceneDefault unlocks them. The move condition ends the
 * step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUEMatchSlotsAction : FUEBaseSlotAction
    {
        #region Fields

        [SerializeField]
        protected FUEWaitUntilMoveCondition condition;

        #endregion

        #region Methods

        public override IEnumerator PlayAction()
        {
            InitSlots();
            // The order matters: every collider goes off first and only the available slots are
            // turned back on, so nothing else on the board reacts to touch.
            SetAllColliders(false);
            SetAvailColliders(true);
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();

            var scale = data.GetScale();
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowMask(data.maskProperties, centerSlot.SlotPosition, 0.0f, 1.0f, 2.0f * scale, scale);
            ShowAdditionalItems();

            // Double tap is locked on both slots so the only action left is a swap, and the
            // checker clears the lock once a valid pair is tried.
            centerSlot.Slot.lockDoubleTap = true;
            nearSlot.Slot.lockDoubleTap = true;
            // The check runs for each attempted swap. Each chip is looked up among availSlots, and
            // the swap passes only when both are found and both Slot objects still exist as Unity
            // objects. In every other case it returns false.
            MonoSingleton<AnimationAssistant>.Instance.SwapChecker = (chip1, chip2) =>
            {
                var firstSlot = availSlots.Find(x => x.Slot.GetChild<Chip>() == chip1);
                var secondSlot = availSlots.Find(x => x.Slot.GetChild<Chip>() == chip2);

                if (firstSlot != null && secondSlot != null)
                {
                    centerSlot.Slot.lockDoubleTap = false;
                    nearSlot.Slot.lockDoubleTap = false;
                    return firstSlot.Slot && secondSlot.Slot;
                }

                return false;
            };

            // The block is called once from each end, with the other slot as the second argument,
            // so the neighbours of both slots get blocked.
            BlockNearSlots(centerSlot.Slot, nearSlot.Slot, true);
            BlockNearSlots(nearSlot.Slot, centerSlot.Slot, true);
            yield break;
        }

        public override IEnumerator SetSceneDefault(float delay)
        {
            // Unblocks with the same argument pairs that PlayAction used, then runs the base
            // reset.
            BlockNearSlots(centerSlot.Slot, nearSlot.Slot, false);
            BlockNearSlots(nearSlot.Slot, centerSlot.Slot, false);

            return base.SetSceneDefault(delay);
        }

        public override FUEBaseStepData GetActionData()
        {
            return data;
        }

        public override FUECondition GetActionFinishCondition()
        {
            return condition;
        }

        protected override void ShowAdditionalItems()
        {
            base.ShowAdditionalItems();

            // Each item moves to the pair's UI midpoint and is then shifted by its matching
            // offset. Items past the end of additionalItemsOffset keep a zero offset, so with
            // three items and two offsets the third one sits exactly on the midpoint.
            for (var i = 0; i < additionalItems.Count; i++)
            {
                var item = additionalItems[i];
                var offset = Vector2.zero;

                if (i < data.additionalItemsOffset.Count)
                {
                    offset = data.additionalItemsOffset[i];
                }

                item.transform.position = GetCenterOfSwapUI();
                item.RectTransform.anchoredPosition += offset;
                item.transform.localScale = Vector3.one;
            }
        }

        #endregion
    }
}
