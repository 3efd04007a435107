/*
 * Tutorial step action that highlights the slot holding the first chip with the configured tag. It
 * disables HUD buttons, locates that slot through data.GetPosition and shows a mask and a text
 * popup there. The step data and its finishing condition are handed back through GetActionData and
 * GetActionFinishCondition.
 */
using Assets.Scripts.Cutscene;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUEShowItemByTagAction : FUEPowerupAction
    {
        #region Inspector
        [SerializeField] protected bool _allSlots;
        [SerializeField] protected Vector3 _popupOffset;
        [SerializeField] protected FUESearchSlotByTagData data;
        [SerializeField] protected FUEWaitUntilClickCondition condition;
        #endregion

        public override IEnumerator PlayAction()
        {
            LevelLoadController.Instance.HUDGetter.DisableButtons();

            float linearScale = data.GetScale();
            Vector2 slotPosition = data.GetPosition();
            // Matches the slot by its x and y against the position from data; when no slot has
            // those coordinates, neither mask nor popup is shown.
            Slot centerSlot = GameManager.Match3Module.FieldManager.Match3Field.allSlots.Find(x => x.x == slotPosition.x && x.y == slotPosition.y);

            if (centerSlot)
            {
                this.centerSlot = new SceneSlot(centerSlot);
                // The vertical offset flips sign with the slot's side. For example, with
                // _popupOffset.y = 2, a slot at y = -1 gets +2 and a slot at y = 3 gets -2.
                float offsetY = this.centerSlot.SlotPosition.y < 0 ? _popupOffset.y : _popupOffset.y * -1;
                Vector3 popupPosition = new Vector3(data.popupShownPositions[0].x + this._popupOffset.x, data.popupShownPositions[0].y + offsetY, this._popupOffset.z);

                ShowMask(data.maskProperties, this.centerSlot.SlotPosition, 0, 1, 2 * linearScale, linearScale, 1);
                ShowPopup(popupPosition, data.popupHidePositions, data.popupTextKey);
            }

            yield break;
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
