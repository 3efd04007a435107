/*
 * Base component for abilities placed on board cells. It holds inspector-set lock flags, an id and
 * a priority, and exposes them through properties. Grid coordinates come from the AbilityRoot
 * given by SetRoot, which must run before X, Y or GetSlot. It wraps a Unity Animation for playing,
 * stopping and querying clips, and fades a highlight sprite with DOTween. Subclasses supply every
 * focus, layer, match, explode, clear and input handler.
 */
using Core.InputModule.GameHandlers;
using DG.Tweening;
using UnityEngine;

namespace Match3Engine.Core.Ability
{
    public abstract class Ability : MonoBehaviour, IAbility, IAudioFX
    {
        /// <summary>
        /// Owner of the coordinates; null until SetRoot. X and Y read it directly.
        /// </summary>
        private AbilityRoot _root;

        /// <summary>
        /// Lock flags read and written through the Lock* properties below.
        /// </summary>
        [Header("Ability Properties")]
        [SerializeField] protected bool _lockSwap;

        [SerializeField] protected bool _lockDestroy;

        [SerializeField] protected bool _lockGravity;

        [SerializeField] protected bool _lockMatch;

        [SerializeField] protected bool _lockReplace;

        [SerializeField] protected bool _lockMatchNear;

        [SerializeField] protected int _id;

        /// <summary>
        /// Inspector-set and read-only at runtime through Priority.
        /// </summary>
        [SerializeField] protected int _priority;

        [SerializeField] protected Animation _animation;

        [SerializeField] private TileAudioFXData _audioFXData;

        [SerializeField] protected ArtRootVerticalGroup artRoot;

        [SerializeField] private SpriteRenderer _highLightSp;

        public abstract void OnFocused();
        public abstract void OnUnfocused();
        public abstract int GetLayer();
        public abstract void SetLayer(int layer);
        public abstract bool OnMatch();
        public abstract bool OnExplode();
        public abstract bool OnMatchNear(int nearId);
        public abstract bool OnClear();
        public abstract void OnPressDown(IHandlerVisitor visitor);
        public abstract void OnPressUp(IHandlerVisitor visitor);
        public abstract void OnClick(IHandlerVisitor visitor);
        public abstract void OnSwap(IHandlerVisitor visitor, Side swapSide);
        public abstract void OnMove(IHandlerVisitor visitor, Vector3 position, Side side);

        public int X
        {
            get
            {
                return _root.X;
            }
        }

        public int Y
        {
            get
            {
                return _root.Y;
            }
        }

        public bool LockSwap
        {
            get
            {
                return _lockSwap;
            }
            set
            {
                _lockSwap = value;
            }
        }

        public bool LockDestroy
        {
            get
            {
                return _lockDestroy;
            }
            set
            {
                _lockDestroy = value;
            }
        }

        public bool LockGravity
        {
            get
            {
                return _lockGravity;
            }

            set
            {
                _lockGravity = value;
            }
        }

        public bool LockMatch
        {
            get
            {
                return _lockMatch;
            }
            set
            {
                _lockMatch = value;
            }
        }

        public bool LockReplace
        {
            get
            {
                return _lockReplace;
            }
            set
            {
                _lockReplace = value;
            }
        }

        public bool LockMatchNear
        {
            get
            {
                return _lockMatchNear;
            }
            set
            {
                _lockMatchNear = value;
            }
        }


        public int Priority
        {
            get
            {
                return _priority;
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public AbilityRoot GetRoot()
        {
            return _root;
        }

        public void SetRoot(AbilityRoot root)
        {
            _root = root;
        }

        public Slot GetSlot()
        {
            // Returns null when no FieldAssistant exists or no root is set; otherwise looks up the
            // slot at the root's coordinates.
            if (MonoSingleton<FieldAssistant>.HasInstance && _root != null)
            {
                return MonoSingleton<FieldAssistant>.Instance.GetSlot(X, Y);
            }

            return null;
        }

        public TileAudioFXData AudioFXData
        {
            get
            {
                return _audioFXData;
            }
        }

        /// <summary>
        /// By default stops any playing clip first. Without queued, it returns Animation.Play's
        /// result, which is false when the clip cannot play. Queued clips are added with PlayQueued
        /// and the method returns false even though the clip is queued.
        /// </summary>
        public bool PlayAnimation(string animName, bool queued = false, bool checkForPlaying = true)
        {
            if (checkForPlaying && _animation.isPlaying)
            {
                _animation.Stop();
            }

            if (!queued)
            {
                return _animation.Play(animName);
            }

            _animation.PlayQueued(animName);
            return false;
        }

        /// <summary>
        /// After stopping, a named existing clip is moved to its last frame and sampled, so the
        /// object shows that clip's end pose instead of where it stopped.
        /// </summary>
        public void StopAnimation(string animName = null)
        {
            _animation.Stop();

            if (!string.IsNullOrEmpty(animName) && _animation[animName])
            {
                _animation[animName].time = _animation[animName].length;
                _animation.Sample();
            }
        }

        public bool IsAnimationPlaying(string animName = null)
        {
            // With no name, reports whether any clip is playing.
            if (string.IsNullOrEmpty(animName))
            {
                return _animation.isPlaying;
            }

            return _animation.IsPlaying(animName);
        }

        /// <summary>
        /// Turning off fades the sprite alpha to 0 over 0.5 s after a 0.2 s delay; turning on sets
        /// alpha 1 at once through a zero-length tween.
        /// </summary>
        public virtual void OnHighlight(bool status)
        {
            if (!status)
            {
                _highLightSp.DOFade(0f, 0.5f).SetDelay(0.2f);
            }
            else
            {
                _highLightSp.DOFade(1f, 0f);
            }
        }
    }
}
