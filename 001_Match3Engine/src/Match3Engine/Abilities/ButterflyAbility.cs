/*
 * A collectible butterfly. On Awake it registers with the field's item cache and attaches an
 * appear effect to itself. Matches and explosions go through OnInteract, while nearby matches
 * never affect it. FlyTo turns the art toward a target slot, tweens it there at a constant speed
 * and, on arrival, runs a stored continuation that calls the caller's callback, resets the layer,
 * rotation and animator, and unlocks the slot. DestroyAbility collects the butterfly, runs any
 * pending continuation early, plays a destroy effect if collection returned false, and removes the
 * butterfly from the cache.
 */
using System;
using Core.InputModule.GameHandlers;
using DG.Tweening;
using Match3Engine.Core;
using UnityEngine;
using UnityEngine.Serialization;

namespace Match3Engine.Abilities
{
    using IHandlerVisitor = global::Core.InputModule.GameHandlers.IHandlerVisitor;
    
    public class ButterflyAbility : Match3Engine.Core.Ability
    {
        #region Fields
        /// <summary>
        /// Fixed angle in degrees taken off every flight heading computed in FlyTo.
        /// </summary>
        private const float ART_ROTATE_COEF = 30f;

        [SerializeField] private Animator _animator;
        [SerializeField] private float _flySpeed = 5f;
        [SerializeField] private AnimationCurve _flyCurve;

        [SerializeField] private string _appearEffectName = "ButterflyAppear";
        [SerializeField] private string _destroyEffectName = "ButterflyDestroyEffect";

        /// <summary>
        /// Pending arrival action; it is set only while a flight runs and is cleared after it is
        /// invoked, whether by the tween finishing or by DestroyAbility.
        /// </summary>
        private Action _onFlew;
        #endregion
        
        #region Properties
        /// <summary>
        /// While the parent is a Chip, the chip's LockMatching is returned; the setter always
        /// writes the base value, which is read back only when the parent is not a chip.
        /// </summary>
        public override bool LockMatch
        {
            get 
            { 
                if (Parent is Chip)
                {
                    return (Parent as Chip).LockMatching;
                }
                return base.LockMatch; 
            }
            set 
            { 
                base.LockMatch = value; 
            }
        }

        public override string MechSetName
        {
            get { return "Butterfly"; }
        }
        #endregion
        
        #region Ability
        private void Awake()
        {
            // The effect copy is parented to the butterfly, so it follows the butterfly's
            // transform.
            ParticleEffectBase appearEffect = MechSet.GetEffectCopy<ParticleEffectBase>(_appearEffectName);
            appearEffect.transform.SetParent(transform);
            appearEffect.transform.position = transform.position;
            var match3Field = GameManager.Match3Module.FieldManager.Match3Field;
            match3Field.CacheItem(this);
        }

        public override void OnFocused()
        {
            
        }

        public override void OnUnfocused()
        {
            
        }
        #endregion
        
        #region Actions
        public override bool OnMatch()
        {
            return OnInteract();
        }

        /// <summary>
        /// Nearby matches never damage the butterfly and always report false.
        /// </summary>
        public override bool OnMatchNear(int nearId)
        {
            return false;
        }
        
        public override bool OnExplode()
        {
            return OnInteract();
        }
        
        #endregion

        #region Handlers
        public override void OnSwap(IHandlerVisitor visitor, Side swapSide)
        {
            
        }

        public override void OnMove(IHandlerVisitor visitor, Vector3 position, Side side)
        {
            
        }

        public override void OnPressDown(IHandlerVisitor visitor)
        {
            
        }

        public override void OnPressUp(IHandlerVisitor visitor)
        {
            
        }
        
        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }

        public void FlyTo(Slot slot, Action<ButterflyAbility> callback)
        {
            // The art moves to the Particles layer during flight and returns to Default on
            // arrival.
            artRoot.SetLayer("Particles");
            _animator.SetBool("Fly", true);
            Transform trans = transform;
            var pos = slot.transform.position;
            Vector2 directory = pos - trans.position;
            // Vector2.Angle is unsigned (0 to 180), so the x comparison picks the turning side.
            // With the butterfly facing up, a target directly right gives angle 90 and z = 360 -
            // 90 - 30 = 240, and a target directly left gives z = 90 - 30 = 60.
            var angle = Vector2.Angle(trans.up, directory);
            trans.rotation = Quaternion.Euler(
                new Vector3(0, 0, pos.x > trans.position.x ? 360 - angle - ART_ROTATE_COEF : angle - ART_ROTATE_COEF));
            var flySequence = DOTween.Sequence();
            // Duration is distance over speed, so flights keep a constant speed; for example, 10
            // units at 5 takes 2 seconds.
            var duration = Vector3.Distance(trans.position, pos) / _flySpeed;
            var flyTween = trans.DOMove(pos, duration)
                .SetEase(_flyCurve);
            flySequence.Append(flyTween);
            // The arrival work is kept in a field rather than only in OnComplete so that
            // DestroyAbility can fire it if the butterfly is destroyed mid-flight.
            _onFlew = () =>
            {
                OnFlyDestinationAction(slot, callback);
            };
            flySequence.OnComplete(() =>
            {
                _onFlew.Invoke();
            });
            flySequence.Play();
        }

        private void OnFlyDestinationAction(Slot slot, Action<ButterflyAbility> callback)
        {
            artRoot.SetLayer("Default");
            // The callback runs before the rotation and animator are reset and before the slot is
            // unlocked.
            callback.Invoke(this);
            transform.rotation = Quaternion.Euler(Vector3Int.zero);
            _animator.SetBool("Fly", false);
            // The target slot is unlocked here, on arrival.
            slot.locked = false;
            _onFlew = null;
        }

        public Animator Animator => _animator;

        #endregion
        
        public override void DestroyAbility()
        {
            var collectLogic = SessionAssistant.logic;
            // The result decides the fallback: when Collect returns false, the destroy effect
            // plays instead.
            bool result = collectLogic.Collect(new CollectItemData
            {
                id = (int)CollectItemId.Butterfly, 
                mechSettingsName = "Butterfly",
                item = transform, 
                bornPos = transform.position,
                onCollectSound = AudioFXData.CollectClipName
            });

            // When the butterfly is destroyed mid-flight, the arrival action runs now, so the
            // caller's callback still fires and the target slot is still unlocked.
            if (_onFlew != null)
            {
                _onFlew.Invoke();
                _onFlew = null;
            }
            
            if (!result)
            {
                MechSet.PlayEffect<EffectBase>(_destroyEffectName, transform.position);
            }

            var match3Field = GameManager.Match3Module.FieldManager.Match3Field;
            if (match3Field != null)
            {
                match3Field.RemoveCachedItem(this);
            }
            base.DestroyAbility();
        }
        
        public override bool OnDefaultClick(Slot selected)
        {
            MechSet.PlayEffect<EffectBase>("TapEffect", transform.position);
            AudioAssistant.Instance.Shot(AudioFXData.ClickClipName);
            
            // Sets the animator flag named by _tapAnimClipName to true; nothing in this class sets
            // it back to false.
            Animator.SetBool(_tapAnimClipName, true);
            
            return false;
        }
        
        public override void OnUpdate(float dTime)
        {
            
        }
    }
}
