/*
 * Plays window open and close clips on the required legacy Animation component, each in a
 * coroutine that reports completion through a callback. Portrait clips are used when the screen is
 * taller than wide and the clip exists; otherwise the landscape names are used. Each coroutine
 * first waits for the opposite clip, so an open requested during a close starts only after the
 * close ends, and vice versa.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BackOfficeSDK
{
    [RequireComponent(typeof(Animation))]
    class WindowAnimatorController : MonoBehaviour
    {
        private const string ANIMATION_NAME_OPEN = "OpenWindow";
        private const string ANIMATION_NAME_CLOSE = "CloseWindow";
        private const string ANIMATION_NAME_OPEN_PORTRAIT = "OpenWindowPortrait";
        private const string ANIMATION_NAME_CLOSE_PORTRAIT = "CloseWindowPortrait";
        private const string ANIMATION_NAME_IDLE = "Idle";

        Animation _animation;

        void Awake()
        {
            _animation = GetComponent<Animation>();
        }

        public void PlayOpenAnimation(Action callback)
        {
            // The coroutine runs on this MonoBehaviour, so deactivating or destroying the object
            // stops it and the callback does not fire.
            StartCoroutine(PlayOpenAnimationCoroutine(callback));
        }

        public void PlayCloseAnimation(Action callback)
        {
            StartCoroutine(PlayCloseAnimationCoroutine(callback));
        }
        
        public void StopAnimation()
        {
            _animation.Stop();
        }

        IEnumerator PlayOpenAnimationCoroutine(Action callback)
        {
            // The close name comes from the current orientation, so a close clip started under the
            // other orientation is not waited for.
            string closeAnimationName = GetCloseAnimationName();
            while(_animation.IsPlaying(closeAnimationName))
            {
                yield return null;
            }
            
            string openAnimationName = GetOpenAnimationName();
            _animation.Play(openAnimationName);
            // An idle clip, when present, is queued to follow the open clip.
            if(_animation.GetClip(ANIMATION_NAME_IDLE) != null)
            {
                _animation.PlayQueued(ANIMATION_NAME_IDLE);
            }
            
            yield return new WaitForEndOfFrame();
            
            // The callback fires once the open clip stops, even while a queued idle clip keeps
            // playing.
            while(_animation.IsPlaying(openAnimationName))
            {
                yield return null;
            }            
            if(callback != null)
            {
                callback();
            }
        }

        IEnumerator PlayCloseAnimationCoroutine(Action callback)
        {
            string openAnimationName = GetOpenAnimationName();
            while(_animation.IsPlaying(openAnimationName))
            {
                yield return null;
            }
            
            string closeAnimationName = GetCloseAnimationName();
            _animation.Play(closeAnimationName);
            
            yield return new WaitForEndOfFrame();
            
            // Unlike the open path, this waits until no clip at all is playing, so any other
            // running clip also delays the callback.
            while(_animation.isPlaying)
            {
                yield return null;
            }
            if(callback != null)
            {
                callback();
            }
        }

        string GetOpenAnimationName()
        {
            if (IsPortraitOrientation() && _animation.GetClip(ANIMATION_NAME_OPEN_PORTRAIT) != null)
            {
                return ANIMATION_NAME_OPEN_PORTRAIT;
            }
            return ANIMATION_NAME_OPEN;
        }

        string GetCloseAnimationName()
        {
            if (IsPortraitOrientation() && _animation.GetClip(ANIMATION_NAME_CLOSE_PORTRAIT) != null)
            {
                return ANIMATION_NAME_CLOSE_PORTRAIT;
            }

            return ANIMATION_NAME_CLOSE;
        } 
        
        bool IsPortraitOrientation(){
            return Screen.width < Screen.height;
        }
    }
}
