/*
 * Three states drive a snail on the board: idle, moving and sleeping, and each one replaces itself
 * through the snail's ChangeState. Idle counts FinishMove calls down and then starts a move.
 * Moving runs a coroutine that steps into a random neighbour accepted by TargetSlot while holding
 * SessionAssistant's Matching and Animate counters. After that it falls asleep if no move was
 * possible, or otherwise goes back to idle. Sleeping counts down and wakes once a neighbour is
 * free; an explosion puts an idle snail to sleep and is passed to OnClear while sleeping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.StatebleItem.SnailStates
{
    public class IdleState : IState<Snail>
    {
        private int _frequencyCount;
        private string _startAnimName;

        public IdleState(int frequencyCount, string animName = "SnailIdle")
        {
            _frequencyCount = frequencyCount;
            _startAnimName = animName;
        }

        public void OnActivate(Snail context)
        {
            context.PlayAnimation(_startAnimName, false, true);

            // A different start clip, such as the unhide clip used on waking, is followed by a
            // separate SnailIdle request with the opposite flags.
            if (!_startAnimName.Equals("SnailIdle"))
                context.PlayAnimation("SnailIdle", true, false);
        }

        public void OnDeactivate(Snail context)
        {
            context.StopAbilityAnimation(_startAnimName);
        }

        public void FinishMove(Snail context)
        {
            // The post-decrement compares the old value: with a count of 2, the first two calls
            // leave it at 1 and then 0, and the third starts moving, so a move follows count + 1
            // calls.
            if (_frequencyCount-- < 1)
            {
                context.ChangeState(new MovingState());
            }
        }

        public bool ProcessExplodeIn(Snail context)
        {
            // An explosion sends an idle snail to sleep for its configured sleepMoves.
            context.ChangeState(new SleepingState(context.sleepMoves));
            return true;
        }
    }

    public class MovingState : IState<Snail>
    {
        private List<Slot> _targets;
        /// <summary>
        /// Set when no usable neighbour was found, so FinishMove chooses sleeping instead of idle.
        /// </summary>
        private bool _cantMove;
        private Coroutine _localCoroutine;

        public MovingState()
        {
            _targets = new List<Slot>();
            _cantMove = false;
        }

        public void OnActivate(Snail context)
        {
            _localCoroutine = context.StartCoroutine(DoMovingAnimation(context));
        }

        public void OnDeactivate(Snail context)
        {
            if (_localCoroutine != null)
                context.StopCoroutine(_localCoroutine);
        }

        public void FinishMove(Snail context)
        {
            if (_cantMove)
                context.ChangeState(new SleepingState(context.sleepMoves));
            else
                context.ChangeState(new IdleState(context.moveFrequency));
        }

        public bool ProcessExplodeIn(Snail context)
        {
            return false;
        }

        private Slot GetTargetSlot(Snail snail)
        {
            SetAroundSlots(snail, ref _targets); //Collect free slots to _targets
            var targetSlot = (_targets.Count > 0) ? _targets[Random.Range(0, _targets.Count)] : null; //Random free slot
            return targetSlot;
        }

        private void SetAroundSlots(Snail snail, ref List<Slot> slots)
        {
            // The list is reused between calls, so it is cleared first; neighbours are tested
            // left, top, right, bottom.
            slots.Clear();
            
            var slot = snail.GetSlot();
            
            if (snail.TargetSlot(slot, Side.Left))
            {
                slots.Add(slot[Side.Left]);
            }
            if (snail.TargetSlot(slot, Side.Top))   
            {
                slots.Add(slot[Side.Top]);
            }
            if (snail.TargetSlot(slot, Side.Right))  
            {
                slots.Add(slot[Side.Right]);
            }
            if (snail.TargetSlot(slot, Side.Bottom))  
            {
                slots.Add(slot[Side.Bottom]);
            }
        }

        private IEnumerator DoMovingAnimation(Snail context)
        {
            MonoSingleton<SessionAssistant>.Instance.Matching(1); //Blocks any movement.
            var ownerSlot = context.GetSlot();
            var targetSlot = GetTargetSlot(context);
            // The target slot must also hold a Chip; otherwise _cantMove is set and the snail goes
            // to sleep.
            if (targetSlot != null && targetSlot.GetChild<Chip>() != null) //Snail can move.
            {
                MonoSingleton<SessionAssistant>.Instance.Animate(1); //Blocks chip insert to Slots.
                
                context.PlayAnimation("SnailMove", false, true);
                
                // Inserting into the target slot can reposition the snail, so its world position
                // is saved and restored to start the animation from the old cell.
                var ctxPos = context.transform.position;
                ownerSlot.GetChild().Remove(context);
                bool iceExist = targetSlot.GetChild<Ice>(true) != null; //Is ice exist on targetItem by any reason. 
                // Without ice the locker moves to the target before the animation; with ice it is
                // set only after the snail arrives.
                if (!iceExist)
                    context.SetLocker(targetSlot);
                targetSlot.GetChild().Insert(context);
                context.transform.position = ctxPos;
                yield return MoveTo(context.transform, context.GetSlot().transform.position, context.movingSpeed); //Do moving animation.
                context.StopAnimation();
                if (iceExist)
                    context.SetLocker(targetSlot);
                MonoSingleton<SessionAssistant>.Instance.Animate(-1); //Unblocks chip insert to Slots.
            }
            else
            {
                _cantMove = true;
            }

            FinishMove(context); //Runs move logic. Set new state this stateblItem
            MonoSingleton<SessionAssistant>.Instance.Matching(-1); //Unblocks any movement.
        }

        private IEnumerator MoveTo(Transform snail, Vector3 position, float speed)
        {
            // MoveTowards never overshoots and lands exactly on the target, which ends this loop;
            // for example, speed 4 at 0.02 s per frame advances 0.08 units.
            while (snail.position != position)
            {
                if (MonoSingleton<FieldCamera>.Instance.IsFieldMoving)
                {
                    snail.position = position;
                    yield break;
                }
                
                snail.position = Vector3.MoveTowards(snail.position, position, speed * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public class SleepingState : IState<Snail>
    {
        private int _sleepingMoves;

        public SleepingState(int sleepMoves)
        {
            _sleepingMoves = sleepMoves;
        }

        public void OnActivate(Snail context)
        {
            context.PlayAnimation("SnailHide", false, true);
        }

        public void OnDeactivate(Snail context)
        {
        }

        public void FinishMove(Snail context)
        {
            // The decrement runs on every call, even while CanMove fails; with sleepMoves 1, the
            // second call can wake the snail, and later calls wake it as soon as a neighbour is
            // free.
            if (_sleepingMoves-- < 1 && CanMove(context))
            {
                context.ChangeState(new IdleState(context.moveFrequency, "SnailUnhide"));
            }
        }

        private bool CanMove(Snail context)
        {
            var slot = context.GetSlot();
            if (context.TargetSlot(slot, Side.Left))
            {
                return true;
            }
            if (context.TargetSlot(slot, Side.Top))
            {
                return true;
            }
            if (context.TargetSlot(slot, Side.Right))
            {
                return true;
            }
            if (context.TargetSlot(slot, Side.Bottom))
            {
                return true;
            }
            return false;
        }

        public bool ProcessExplodeIn(Snail context)
        {
            // Only a sleeping snail passes an explosion to OnClear and returns its result.
            return context.OnClear();
        }
    }
}
