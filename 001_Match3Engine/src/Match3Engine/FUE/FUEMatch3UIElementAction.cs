/*
 * Spotlights one UI element as a tutorial step: it disables HUD buttons, opens a mask at the
 * position from its step data and shows the popup. The coroutine ends at once, so the step stays
 * up until its click condition reports that it is finished.
 */
using System;
using System.Collections;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUEMatch3UIElementAction : FUEAction
    {
        #region Fields

        [SerializeField]
        protected FUESearchUIElementStepData data;
        [SerializeField]
        protected FUEWaitUntilClickCondition condition;

        #endregion

        public override FUEBaseStepData GetActionData()
        {
            return data;
        }

        public override FUECondition GetActionFinishCondition()
        {
            return condition;
        }

        public override IEnumerator PlayAction()
        {
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();

            var scale = data.GetScale();
            var pos = data.GetPosition();
            // The last two mask arguments are 2×scale and scale, so a data scale of 1.5 passes 3.0
            // and 1.5.
            ShowMask(data.maskProperties, pos, 0.0f, 1.0f, 2.0f * scale, scale);
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            yield break;
        }
    }
}
