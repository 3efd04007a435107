/*
 * A tutorial step for a swap booster on two neighbouring slots. Before the action it turns off
 * colliders and hints. PlayAction then enables only the available slots, shows the popup, mask and
 * extra items, and blocks the centre and near slots against each other. SetSceneDefault removes
 * that blocking before returning the base reset coroutine. The step finishes when the configured
 * booster's count decreases.
 */
using System.Collections;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup(FUEAttribute.ACTION)]
    public class FUEUseSwapAction : FUEBaseSlotAction
    {
        [SerializeField] protected FUEWaitUntilBoosterWasteCondition condition;

        public override void SetSceneBeforAction() 
        {
            SetAllColliders(false);
            SessionAssistant.Instance.showHint = false;
        }

        public override IEnumerator PlayAction()
        {
            InitSlots();
            
            SetAllColliders(false);
            SetAvailColliders(true);

            float scale = data.GetScale();

            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowMask(data.maskProperties, centerSlot.SlotPosition, 0, 1, 2 * scale, scale, 1);

            ShowAdditionalItems();

            BlockNearSlots(centerSlot.Slot, nearSlot.Slot, true);
            BlockNearSlots(nearSlot.Slot, centerSlot.Slot, true);
            yield break;
        }

        /// <summary>
        /// This is not an iterator, so the unblocking happens on the call itself, before the base
        /// coroutine runs.
        /// </summary>
        public override IEnumerator SetSceneDefault(float delay)
        {
            BlockNearSlots(centerSlot.Slot, nearSlot.Slot, false);
            BlockNearSlots(nearSlot.Slot, centerSlot.Slot, false);
            return base.SetSceneDefault(delay);
        }

        protected override void ShowAdditionalItems()
        {
            base.ShowAdditionalItems();

            // Each item is centred between the two swap slots and then shifted by its offset.
            // Items past the end of the offset list get no offset; with two offsets and three
            // items, the third stays at the centre.
            for (int i = 0; i < additionalItems.Count; i++)
            {
                AdditionalItem item = additionalItems[i];
                Vector2 offset = Vector2.zero;

                if (i < data.additionalItemsOffset.Count)
                {
                    offset = data.additionalItemsOffset[i];
                }
                
                item.transform.position = GetCenterOfSwapUI();
                // The offset is added in anchored (parent RectTransform) space, after the world
                // position has been set.
                item.RectTransform.anchoredPosition += offset;
                item.transform.localScale = data.GetScale() * Vector3.one;
            }
        }

        public override FUEBaseStepData GetActionData()
        {
            return data;
        }

        public override FUECondition GetActionFinishCondition()
        {
            return condition;
        }
    }
}
