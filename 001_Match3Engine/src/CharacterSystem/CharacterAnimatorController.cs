/*
 * Links a character's movement to its Animator. Each frame it feeds the movement speed into the
 * forward and backward float parameters, and it plays bool and trigger parameters by name when
 * they exist. A trigger opens a wait that AnimationEnd closes, and the result is exposed through
 * isSetAnimationEnd for callers to poll. Requests for unknown parameters are ignored, except that
 * an unknown trigger marks the animation as ended at once.
 */
using System;
using System.Linq;
using UnityEngine;

namespace CharacterSystem
{
    public class CharacterAnimatorController : MonoBehaviour
    {
        public Vector3 moveVector;
        public float magnitude;
        public float horizontalAngle;
        public Vector2 directAgent;
        public bool isSetAnimationEnd;
        public float cameraLerpValue = 3;

        /// <summary>
        /// Trigger names that, when played, first hide every object of an AnimationObjectsActivator
        /// on the animator's GameObject.
        /// </summary>
        [SerializeField]
        private string[] _animationObjectsReseters;

        private string _forward = "forward";
        private string _backward = "backward";
        private Animator _animator;
        private MovementController _movementAgent;

        private bool _isWaitEndAnimation;
        private bool _isAnimatorContainsBackwardParam;
        private bool _canAnim;
        private bool _isBoolAnim;

        private string _currentBoolParameter;

        public string GetCurrentBoolParameter()
        {
            return _currentBoolParameter;
        }

        void Awake()
        {
            _movementAgent = GetComponent<MovementController>();
            // The Animator may sit on this object or anywhere under the hierarchy root; unless
            // both it and a MovementController are found, Update drives no parameters.
            _animator = GetComponent<Animator>() ?? transform.root.GetComponentInChildren<Animator>();
            _canAnim = _movementAgent != null && _animator != null;
            // Checked once, so an animator without a backward parameter never has it set.
            _isAnimatorContainsBackwardParam = _animator != null && ContainsParam(_backward);
        }

        public void Update()
        {
            if (_canAnim)
            { 
                float speed = _movementAgent.GetCurrentSpeed();
                if (!string.IsNullOrEmpty(_forward))
                {
                    // Speed goes to one parameter only: while BackwardMovingOn is set, forward
                    // gets 0 and backward gets the speed, and otherwise the reverse; for example,
                    // speed 2 while moving backward gives forward 0 and backward 2.
                    _animator.SetFloat(_forward, _movementAgent.BackwardMovingOn ? 0f : speed);
                }

                if (_isAnimatorContainsBackwardParam)
                {
                    _animator.SetFloat(_backward, _movementAgent.BackwardMovingOn ? speed : 0f);
                }
            }
        }

        public void PlayBoolAnimation(string animName, bool isPlay)
        {
            bool containsDataAnimName = _animator.parameters.Any(param => param.name == animName);

            if (containsDataAnimName)
            {
                _animator.SetBool(animName, isPlay);
                // Only an active bool is remembered; turning any bool off clears the record,
                // whatever was recorded before.
                _currentBoolParameter = string.Empty;
                if (isPlay)
                {
                    _currentBoolParameter = animName;
                }
            }
        }   

        public void PlayTriggerAnimation(string animName, bool reverse = false)
        {
            bool containsDataAnimName = _animator.parameters.Any(param => param.name == animName);

            if (containsDataAnimName)
            {
                // Opens a wait for the end of this trigger, which AnimationEnd closes when
                // CallEvent reports a state exit.
                _isWaitEndAnimation = true;
                isSetAnimationEnd = false;
                _animator.SetTrigger(animName);
                _currentBoolParameter = string.Empty;
                //reset objects
                if (_animator != null && _animationObjectsReseters.Contains(animName))
                {
                    var diasObjRes = _animator.gameObject.GetComponent<AnimationObjectsActivator>();
                    if (diasObjRes != null)
                    {
                        diasObjRes.DeactivateAll();
                    }
                    
                }
            }
            else
            {
                
                // An unknown trigger counts as finished at once, so anything polling
                // isSetAnimationEnd sees it done.
                isSetAnimationEnd = true;
            }
        }

        public void AnimationEnd()
        {
            // Closes only a wait opened by PlayTriggerAnimation; calls with no pending trigger
            // change nothing.
            if (_isWaitEndAnimation)
            {
                _isWaitEndAnimation = false;
                isSetAnimationEnd = true;
            }
        }

        public void AnimatorActivate(bool enable)
        {
            if (_animator == null)
            {
                return;
            }
            _animator.enabled = enable;
            // Toggling the animator also closes any pending trigger wait.
            AnimationEnd();
        }

        public void PlaySoundFromAnim(string clipName)
        {

            // Loads the clip by name from the audioresources bundle and plays it as a UI sound
            // only when it is found.
            var clip = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AudioClip>("audioresources", clipName, true);
            if (clip)
            {
                MonoSingleton<AudioManager>.Instance.PlayUISound(clip, 1f, true);
            }
        }

        public bool ContainsParam(string paramName)
        {
            foreach (var param in _animator.parameters)
            {
                if (param.name == paramName)
                {
                    return true;
                }
            }

            return false;
        }

        public void Rebind()
        {
            _animator.Rebind();
        }

        public void SkipCurrentAnimation()
        {
            AnimatorOverrideController overrideController = new AnimatorOverrideController(_animator.runtimeAnimatorController);
            _animator.runtimeAnimatorController = overrideController;     
        }
    }
}
