/*
 * Plays an enter clip when the first character-layer collider enters the trigger, and an exit clip
 * when the last one leaves. Each play builds a new PlayableGraph that drives the target object's
 * Animator. It then schedules OnComplete after the clip length to destroy the graph and disable
 * the Animator. A counter of pending calls ensures only the newest scheduled completion does this
 * cleanup.
 */
using System;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;

namespace QuestsEngine.Triggers
{
    public class OnTriggerAnimatedObjectControll : TriggeredObject
    {
        public AnimationClip clipDataOnEnter;
        public AnimationClip clipDataOnExit;
        public GameObject animObject;
        public String audioContainerName;
        public String audioName;

        private Animator animator;
        private PlayableGraph playable;
        /// <summary>
        /// Number of delayed OnComplete calls still pending. Earlier calls only decrement this
        /// count.
        /// </summary>
        private int onCompleteCallCount = 0;
        /// <summary>
        /// Number of character colliders currently inside the trigger.
        /// </summary>
        private int counter;

        protected override void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.layer != LayerMask.NameToLayer("Character"))
            {
                return;
            }

            // Only the change from 0 to 1 notifies the base class and plays the enter clip, so a
            // second collider entering has no visible effect.
            if (counter == 0)
            {
                base.OnTriggerEnter(other);
                PlayAnimation(clipDataOnEnter);
            }
            counter++;
        }

        protected override void OnTriggerExit(Collider other)
        {
            if (other.gameObject.layer != LayerMask.NameToLayer("Character"))
            {
                return;
            }

            counter--;
            
            // Mirrors OnTriggerEnter: the base notification and exit clip happen only when the
            // count returns to zero.
            if (counter == 0)
            {
                base.OnTriggerExit(other);
                PlayAnimation(clipDataOnExit);
            }
        }

        private void UpdateAnimator()
        {
            // Re-enables a cached Animator, because OnComplete disables it after each clip.
            if (animator != null)
            {
                animator.enabled = true;
                return;
            }
            
            if (animObject)
            {
                animator = animObject.GetComponent<Animator>();
            }

            if (animObject != null && animator == null)
            {
                // Adds an Animator when the object has none, so the playable output has a target
                // whenever animObject is set.
                animator = animObject.AddComponent<Animator>();
            }
        }

        private void PlayAnimation(AnimationClip source)
        {
            UpdateAnimator();
            if (source == null)
            {
                Debug.LogWarning("Source null, " + gameObject.name);
                return;
            }

            // Destroys any graph left over from the previous clip before a new one is created.
            if (playable.IsValid())
            {
                playable.Destroy();
            }
            playable = PlayableGraph.Create();
            playable.SetTimeUpdateMode(DirectorUpdateMode.GameTime);
            
            float clipDuration = 0;

            var output = AnimationPlayableOutput.Create(playable, "Animation", animator);
            var clipPlayable = AnimationClipPlayable.Create(playable, source);
            output.SetSourcePlayable(clipPlayable);

            playable.Play();
            clipDuration = source.averageDuration;
            // Example: the enter clip is scheduled (count 1), then the exit clip is scheduled
            // before it ends (count 2). The first callback lowers the count to 1 and returns; the
            // second lowers it to 0 and cleans up.
            if (clipDuration > 0)
            {
                onCompleteCallCount++;
                InvokeHelper.Invoke(OnComplete, callDelay: clipDuration);
            }
            else
            {
                // A clip with zero length completes at once. With no pending calls, this destroys
                // the new graph immediately.
                OnComplete();
            }
            PlayAudio();
        }

        private void PlayAudio()
        {
            
        }

        public void OnComplete()
        {
            // Stale callbacks from replaced clips only decrement the count and return, so the
            // current graph keeps playing.
            if (onCompleteCallCount > 1)
            {
                onCompleteCallCount--;
                return;
            }

            if (onCompleteCallCount > 0)
            {
                onCompleteCallCount--;
            }

            if (playable.IsValid())
            {
                playable.Destroy();
            }

            if (animator != null)
            {

                animator.enabled = false;
            }

        }
    } 
}
