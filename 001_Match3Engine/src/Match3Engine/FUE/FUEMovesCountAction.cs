/*
 * Highlights a HUD spot as a tutorial step: it disables the buttons, opens a mask at the position
 * from its data, shows the popup and places extra items through FUEShowUIAction, then waits for a
 * click.
 */
using System;
using System.Collections;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUEMovesCountAction : FUEShowUIAction
    {
        [SerializeField]
        protected FUESearchMovesCountStepData data;
        [SerializeField]
        protected FUEWaitUntilClickCondition condition;

        public override IEnumerator PlayAction()
        {
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();

            var pos = data.GetPosition();
            var scale = data.GetScale();
            // The third mask argument is 1.0 here, where the other mask steps pass 0.0. The size
            // arguments are still 2×scale and scale.
            ShowMask(data.maskProperties, pos, 1.0f, 1.0f, 2.0f * scale, scale);
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowAdditionalItems();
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
