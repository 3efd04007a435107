/*
 * The snail (Constants.SNAIL_ABILITY): it sits over a chip, which no match or blast reaches while it
 * is there, and it goes through its states (StatebleItem/SnailStates) at the end of each move: it
 * shows, idles for its moves, creeps onto a chip beside it that it may take (the mechanics'
 * interaction: snailAllowedChips, with none of snailBlockedAbilities over it, nor a snail), and
 * hides and sleeps when it can't. A match of its chip or a blast hides it; one more, while it sleeps,
 * clears it and counts it towards its goal (CollectItemId.Snail).
 */
using Match3Engine.Core;
using Match3Engine.StatebleItem;
using Match3Engine.StatebleItem.SnailStates;
using UnityEngine;

namespace Match3Engine
{
    public class Snail : Ability
    {
        public int afterIdleDelay = 1;
        public int moveFrequency = 1;
        public int sleepMoves = 2;
        public float movingSpeed = 5f;

        [SerializeField] private MechanicsInteraction _mechanicsInteraction;

        private IState<Snail> _state;
        private int _moves = -1;
        private Slot _locker;

        public override string MechSetName
        {
            get { return Constants.SNAIL_ABILITY; }
        }

        public IState<Snail> State
        {
            get { return _state; }
        }

        private void Start()
        {
            if (_state == null)
            {
                SetLocker(GetSlot());
                ChangeState(new ShowingState());
            }
        }

        private void Update()
        {
            SessionAssistant session = SessionAssistant.HasInstance ? SessionAssistant.Instance : null;
            if (session == null || _state == null)
            {
                return;
            }
            if (_moves < 0)
            {
                _moves = session.EventCount;
            }
            // A move ended once the board is still after it.
            if (session.EventCount != _moves && session.CanIWait())
            {
                _moves = session.EventCount;
                _state.FinishMove(this);
            }
        }

        public void ChangeState(IState<Snail> state)
        {
            if (_state != null)
            {
                _state.OnDeactivate(this);
            }
            _state = state;
            _state.OnActivate(this);
        }

        /// <summary>
        /// Whether the snail may creep onto the chip beside slot on that side.
        /// </summary>
        public bool TargetSlot(Slot slot, Side side)
        {
            Slot target = slot != null ? slot[side] : null;
            Chip chip = target != null ? target.GetChip() : null;
            if (chip == null || chip.destroing || _mechanicsInteraction == null)
            {
                return false;
            }
            if (!_mechanicsInteraction.IsElementPassable(chip.GetType(), _mechanicsInteraction.snailAllowedChips))
            {
                return false;
            }
            foreach (Element over in chip.GetChilds())
            {
                if (over is Snail || _mechanicsInteraction.IsElementBlocked(over.GetType(), _mechanicsInteraction.snailBlockedAbilities))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The slot whose chip the snail holds: it neither swaps nor falls while the snail is on it.
        /// </summary>
        public void SetLocker(Slot slot)
        {
            _locker = slot;
            LockSwap = true;
            LockGravity = true;
        }

        /// <summary>
        /// Plays the snail's clip; its length (0 without the clip).
        /// </summary>
        public float PlaySnailAnimation(string animName)
        {
            PlayAnimation(animName, false, true);
            AnimationClip clip = _animation != null ? _animation.GetClip(animName) : null;
            return clip != null ? clip.length : 0f;
        }

        public void StopAbilityAnimation(string animName)
        {
            if (_animation != null && _animation.IsPlaying(animName))
            {
                _animation.Stop();
            }
        }

        public override bool OnMatch()
        {
            return _state != null && _state.ProcessExplodeIn(this);
        }

        public override bool OnExplode()
        {
            return _state != null && _state.ProcessExplodeIn(this);
        }

        /// <summary>
        /// A hammer's hit, as a blast's.
        /// </summary>
        public override bool OnInteract()
        {
            return OnExplode();
        }

        public override bool OnClear()
        {
            if (SessionAssistant.logic != null)
            {
                SessionAssistant.logic.Collect(new CollectItemData
                {
                    id = (int)CollectItemId.Snail,
                    mechSettingsName = MechSetName,
                    item = transform,
                    bornPos = transform.position
                });
            }
            if (_state != null)
            {
                _state.OnDeactivate(this);
            }
            DestroyAbility();
            return true;
        }
    }
}
