/*
 * A match-slots tutorial step focused on the centre slot. It limits colliders to the available
 * slots, disables HUD buttons and keeps the centre slot locked until SessionAssistant reports that
 * it can finish. It then shows the popup, mask and extra items, unlocks the slot, installs a swap
 * checker and blocks the centre and near slots against each other. SetSceneDefault removes that
 * blocking in both directions before handing back the base reset coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Engine.FUE
{
    [NodeGroup(FUEAttribute.ACTION)]
    public class FUETapBombAction : FUEMatchSlotsAction
    {
        public override IEnumerator PlayAction()
        {
            InitSlots();

            SetAllColliders(false);
            SetAvailColliders(true);
            LevelLoadController.Instance.HUDGetter.DisableButtons();

            float scale = data.GetScale();

            // centerSlot may wrap no slot; in that case both the lock here and the unlock below
            // are skipped.
            Slot bombSlot = centerSlot.Slot;
            if (bombSlot != null)
            {
                bombSlot.lockDoubleTap = true;
                bombSlot.locked = true;
            }

            // The slot stays locked until CanIFinish returns true, and the popup and mask appear
            // only after this wait.
            yield return new WaitUntil(()=> SessionAssistant.Instance.CanIFinish());

            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            // The mask is centred on the slot and is passed twice the step scale and then the
            // scale itself; for example, scale 1.5 gives 3 and 1.5.
            ShowMask(data.maskProperties, centerSlot.SlotPosition, 0, 1, 2 * scale, scale, 1);

            ShowAdditionalItems();

            if (bombSlot != null)
            {
                bombSlot.lockDoubleTap = false;
                bombSlot.locked = false;
            }

            // A swap is allowed only when both chips sit on available slots and both slots are
            // still live Unity objects; any other pair is refused.
            AnimationAssistant.Instance.SwapChecker = (a, b) =>
            {
                var aSceneSlot = availSlots.Find(x => x.Slot.GetChild<Chip>(false) == a);
                var bSceneSlot = availSlots.Find(x => x.Slot.GetChild<Chip>(false) == b);

                if (aSceneSlot != null && bSceneSlot != null)
                {
                    return (aSceneSlot.Slot && bSceneSlot.Slot);
                }
                
                return false;
            };

            // Blocking runs in both directions between the centre and near slots; SetSceneDefault
            // undoes exactly these two pairs.
            BlockNearSlots(centerSlot.Slot, nearSlot.Slot, true);
            BlockNearSlots(nearSlot.Slot, centerSlot.Slot, true);
        }

        /// <summary>
        /// This is not an iterator, so the unblocking happens as soon as the method is called,
        /// before the returned base coroutine starts.
        /// </summary>
        public override IEnumerator SetSceneDefault(float delay)
        {
            BlockNearSlots(centerSlot.Slot, nearSlot.Slot, false);
            BlockNearSlots(nearSlot.Slot, centerSlot.Slot, false);
            return base.SetSceneDefault(delay);
        }

        protected void ShowAdditionalItems()
        {
            base.ShowAdditionalItems();

            // After the base creates the items, each one is moved onto the centre slot's world
            // position at unit scale with no rotation.
            for (int i = 0; i < additionalItems.Count; i++)
            {
                AdditionalItem item = additionalItems[i];
                item.transform.position = centerSlot.SlotPosition;
                item.transform.localScale = Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
            }
        }
        
    }
}
