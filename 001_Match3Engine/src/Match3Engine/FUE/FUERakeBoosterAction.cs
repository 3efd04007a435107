/*
 * Teaches the hammer booster. Before the step runs, colliders and hints go off, and HUD buttons
 * are disabled unless the booster buttons are already shown. PlayAction tweens the hammer button
 * in if it is hidden, grants a free hammer, makes the button interactable, and shows the mask,
 * popup and extra items. A listener that runs once on the button's onClick sets the button-click
 * condition to finished and then removes itself.
 */
using System;
using System.Collections;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.Events;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUERakeBoosterAction : FUEShowUIAction
    {
        #region Fields

        [SerializeField]
        protected FUESearchRakeStepData data;
        [SerializeField]
        protected FUEWaitUntilButtonClickedCondition condition;

        #endregion

        #region Methods

        public override void SetSceneBeforAction()
        {
            SetAllColliders(false);
            MonoSingleton<SessionAssistant>.Instance.showHint = false;
            // When the booster buttons are already visible, the HUD is left alone here. PlayAction
            // calls DisableButtons anyway.
            if (!MonoSingleton<LevelLoadController>.Instance.HUDGetter.IsBoosterButtonsShown)
            {
                MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();
            }
        }

        public override IEnumerator PlayAction()
        {
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();

            // The button is tweened in only if it is hidden. The coroutine then waits exactly the
            // tween's duration, so the mask and popup appear after the button has landed.
            if (!MonoSingleton<LevelLoadController>.Instance.HUDGetter.IsBoosterButtonsShown)
            {
                MonoSingleton<LevelLoadController>.Instance.HUDGetter.HammerBoosterButton.Tween.ShowElement();

                yield return new WaitForSeconds(MonoSingleton<LevelLoadController>.Instance.HUDGetter.HammerBoosterButton.Tween.duration);
            }

            // A free hammer is granted so the click the tutorial asks for can be used. The button
            // is made interactable after the DisableButtons call.
            MonoSingleton<GameController>.Instance.GameResources.AddFreeHammer();
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.HammerBoosterButton.Interactable = true;

            var scale = data.GetScale();
            var position = data.GetPosition();
            ShowMask(data.maskProperties, position, 0.0f, 1.0f, 2.0f * scale, scale);
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowAdditionalItems();

            // The variable is declared before it is assigned so the lambda can refer to itself.
            // After the first click it unregisters, so later clicks no longer touch the condition.
            UnityAction clickEvent = null;
            clickEvent = () =>
            {
                condition.isFinished = true;
                MonoSingleton<LevelLoadController>.Instance.HUDGetter.HammerBoosterButton.buttonRef.onClick
                    .RemoveListener(clickEvent);
                clickEvent = null;
            };

            // Both branches add the same listener, so the result is the same whether or not the
            // booster buttons were shown.
            if (!MonoSingleton<LevelLoadController>.Instance.HUDGetter.IsBoosterButtonsShown)
            {
                MonoSingleton<LevelLoadController>.Instance.HUDGetter.HammerBoosterButton.buttonRef.onClick
                    .AddListener(clickEvent);
            }
            else
            {
                MonoSingleton<LevelLoadController>.Instance.HUDGetter.HammerBoosterButton.buttonRef.onClick
                    .AddListener(clickEvent);
            }
        }

        public override FUECondition GetActionFinishCondition()
        {
            return condition;
        }

        public override FUEBaseStepData GetActionData()
        {
            return data;
        }

        #endregion
    }
}
