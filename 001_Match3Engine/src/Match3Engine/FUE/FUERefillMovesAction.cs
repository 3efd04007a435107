/*
 * Walks the player through refilling moves. It turns all colliders on, queues and then closes the
 * out-of-moves dialog, and shows the popup and mask. The coroutine keeps running until the session
 * reports more than zero moves, then queues the dialog once more with the opposite flag.
 */
using Assets.Scripts.Cutscene;
using System.Collections;
using UnityEngine;

namespace Match3Engine.FUE
{
    [NodeGroup("Action")]
    public class FUERefillMovesAction : FUEAction
    {
        #region Fields

        public FUERefillMovesStepData data;
        [SerializeField]
        protected FUERefillMovesCondition condition;

        #endregion

        #region Methods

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
            SetAllColliders(true);

            // The dialog is queued with true and closed straight after. Once moves are back above
            // zero it is queued again with false.
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("OutOfMovesDialog", null, true);
            ManagerLocator.Get<IDialogManager>().Close<OutOfMovesDialog>();

            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowMask(data.maskProperties, data.GetPosition(), 0.0f, 1.0f, 2.0f * data.GetScale(), data.GetScale());

            // The condition is polled every frame. While the move count stays at zero, the step
            // stays here with no time limit.
            yield return new WaitUntil(() => SessionAssistant.logic.MovesCount > 0);

            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("OutOfMovesDialog", null, false);
        }

        #endregion
    }
}
