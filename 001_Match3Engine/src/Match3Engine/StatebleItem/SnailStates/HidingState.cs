/*
 * The snail blasted while it showed: it hides in its shell and then sleeps for its sleeping moves.
 */
using System.Collections;
using UnityEngine;

namespace Match3Engine.StatebleItem.SnailStates
{
    public class HidingState : IState<Snail>
    {
        /// <summary>
        /// Holds the running hide animation so that OnDeactivate can stop it; it is set back to
        /// null once the animation ends.
        /// </summary>
        private Coroutine _localCoroutine;

        public void OnActivate(Snail context)
        {
            _localCoroutine = context.StartCoroutine(DoHidingAnimation(context));
        }

        public void OnDeactivate(Snail context)
        {
            // The handle is null once the animation has finished, and then there is nothing to
            // stop.
            if (_localCoroutine != null)
            {
                context.StopCoroutine(_localCoroutine);
            }
        }

        public void FinishMove(Snail context)
        {
        }

        public bool ProcessExplodeIn(Snail context)
        {
            return true;
        }

        private IEnumerator DoHidingAnimation(Snail context)
        {
            yield return new WaitForSeconds(context.PlaySnailAnimation("SnailHide"));
            // Cleared before ChangeState, so that a later OnDeactivate does not try to stop this
            // finished coroutine.
            _localCoroutine = null;
            context.ChangeState(new SleepingState(context.sleepMoves));
        }
    }
}
