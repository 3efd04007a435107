/*
 * A tutorial step that highlights the task panel. It disables HUD buttons, masks the position
 * taken from its step data, shows the popup at its first shown position plus the extra items, and
 * then ends at once. The step is completed by its FUEWaitUntilClickCondition, which finishes when
 * the popup closes or the timeout passes.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup(FUEAttribute.ACTION)]
    public class FUETaskPanelAction : FUEShowUIAction
    {
        [SerializeField] protected FUESearchTaskPanelStepData data;
        [SerializeField] protected FUEWaitUntilClickCondition condition;

        public override IEnumerator PlayAction()
        {
            LevelLoadController.Instance.HUDGetter.DisableButtons();

            var position = data.GetPosition();
            var scale = data.GetScale();

            ShowMask(data.maskProperties, position, 0, 1, 2 * scale, scale, 1);
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowAdditionalItems();
            // The action itself ends here; all waiting is done by the condition returned from
            // GetActionFinishCondition.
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
