/*
 * Tutorial step that waits for the player to collect energy, then highlights the energy bar. It
 * enables colliders and HUD buttons, waits for one OnCollectEnergy event, and locks the buttons
 * again. It then shows the step's mask and popup and calls Matching(1), which Matching(-1)
 * reverses when the popup closes.
 */
using System;
using System.Collections;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.Events;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUEEnergyBarAction : FUEShowUIAction
    {
        [SerializeField]
        protected FUESearchEnergyBarStepData data;

        [SerializeField]
        protected FUEWaitUntilClickCondition condition;

        public override IEnumerator PlayAction()
        {
            SetAllColliders(true);
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.EnableButtons();
            
            bool collectedEnergy = false;
            // The collected amount is ignored: any event sets the flag that the WaitUntil below
            // checks each frame.
            UnityAction<int> callback = (x) => collectedEnergy = true;

            SessionAssistant.logic.OnCollectEnergy += callback;
            yield return new WaitUntil(() => collectedEnergy);
            // Unsubscribing right after the wait keeps later energy pickups from reaching this
            // step's closure.
            SessionAssistant.logic.OnCollectEnergy -= callback;
            
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();
            var pos = data.GetPosition();
            var scale = data.GetScale();
            
            ShowMask(data.maskProperties, pos, 0f, 1f, 2.0f * scale, scale);
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowAdditionalItems();

            MonoSingleton<SessionAssistant>.Instance.Matching(1);
            UnityAction onClick = () => MonoSingleton<SessionAssistant>.Instance.Matching(-1);

            // Plain assignment replaces any earlier onClose handler on the current popup instead
            // of adding to it.
            FUEController.fueInProgress.popup.onClose = onClick;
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
