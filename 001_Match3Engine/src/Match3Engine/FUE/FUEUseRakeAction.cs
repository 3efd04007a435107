/*
 * A tutorial step for a booster used on a board slot. Before the action it turns off all colliders
 * and hints. PlayAction then enables only the available slots, disables HUD buttons, shows the
 * popup, mask and extra items at the centre slot, and switches input to the hammer handler. Its
 * condition waits for the booster count to drop and then restores the default handler.
 */
using System.Collections;
using Assets.Scripts.Cutscene;
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup(FUEAttribute.ACTION)]
    public class FUEUseRakeAction : FUEBaseSlotAction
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
            LevelLoadController.Instance.HUDGetter.DisableButtons();
            // Every collider is turned off first and only the available ones are turned back on,
            // so just those slots respond.
            SetAllColliders(false);
            SetAvailColliders(true);

            float scale = data.GetScale();

            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowMask(data.maskProperties, centerSlot.SlotPosition, 0, 1, 2 * scale, scale, 1);

            ShowAdditionalItems();

            // Input stays on the hammer handler until FUEWaitUntilBoosterWasteCondition switches
            // it back to the default handler.
            ControlAssistant.Instance.SetVisitor(HammerHandlerVisitor.GetInstance());
            yield break;
        }

        protected override void ShowAdditionalItems()
        {
            base.ShowAdditionalItems();

            for (int i = 0; i < additionalItems.Count; i++)
            {
                AdditionalItem item = additionalItems[i];
                // Items are placed at the slot's UI-space position, scaled by the step scale and
                // reset to no rotation.
                item.transform.position = centerSlot.SlotPositionUI;
                item.transform.localScale = data.GetScale() * Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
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
