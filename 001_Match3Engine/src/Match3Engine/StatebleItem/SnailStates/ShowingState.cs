/*
 * Runs the snail's unhide animation once, then moves the snail on to either the hiding or the idle
 * state. The first OnActivate starts a coroutine. It waits the length returned for "SnailUnhide"
 * plus 0.1 s, switches to the idle clip, then calls FinishMove. An explode-in or booster sets a
 * flag, so FinishMove picks HidingState. Without that flag, FinishMove does nothing while the
 * animation is still running. OnDeactivate stops the coroutine if one was started.
 */
using System.Collections;

using UnityEngine;

namespace Match3Engine.StatebleItem.SnailStates
{
    public class ShowingState : IState<Snail>
    {
        /// <summary>
        /// _show makes sure a repeated OnActivate does not start a second coroutine.
        /// </summary>
        bool _show;
        bool _animation;
        bool _explode;
        Coroutine _localCoroutine;

        public ShowingState()
        {
            _show = false;
            _explode = false;
        }

        public void OnActivate(Snail context)
        {
            if (!_show)
            {
                _show = true;
                _localCoroutine = context.StartCoroutine(DoShowingAnimation(context));
            }
        }

        public void OnDeactivate(Snail context)
        {
            if (_localCoroutine != null)
            {
                context.StopCoroutine(_localCoroutine);
            }
        }
            
        public void FinishMove(Snail context)
        {
            if (_explode)
            {
                context.ChangeState(new HidingState());
            }
            else if (!_animation)
            {
                context.ChangeState(new IdleState(context.afterIdleDelay));
            }
        }

        public bool ProcessExplodeIn(Snail context)
        {
            // Assigns the flag and always returns true; the actual state change happens in the
            // next FinishMove.
            return _explode = true;
        }

        public bool ProcessBooster(Snail context, BoosterType booster)
        {
                return ProcessExplodeIn(context);
        }

        IEnumerator DoShowingAnimation(Snail context)
        {
            _animation = true;
            yield return new WaitForSeconds(context.PlaySnailAnimation("SnailUnhide") + 0.1f);
            context.PlaySnailAnimation("SnailIdle");
            _animation = false;
            FinishMove(context);
        }
    }
}
