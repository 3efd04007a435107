/*
 * Base for every overlay window. It tracks whether the window is open, shows and hides its game
 * object with optional animations, and exposes promises that resolve when the open animation ends
 * and when the window is finally hidden. Without an animator, both promises resolve at once.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BackOfficeSDK
{
    internal class Window : MonoBehaviour, IWindow
    {
        #region ---------- Unity Fields ----------

        [SerializeField]
        private WindowAnimatorController _animatorController;

        [SerializeField]
        private UnityEvent _onOpen;

        #endregion

        #region ---------- Private Fields ----------

        private bool _isOpen;
        private Promise _openAnimationPromise;
        private Promise _disablePromise;

        #endregion

        #region ---------- Public Methods ----------

        public virtual void Open()
        {
            if (_isOpen)
            {
                return;
            }
            
            _isOpen = true;
            // New promises are made on every open, so waiting on the ones from an earlier open
            // never sees this one. Both are null until the first Open.
            _openAnimationPromise = new Promise();
            _disablePromise = new Promise();

            gameObject.SetActive(true);
            if (_animatorController != null)
            {
                _animatorController.PlayOpenAnimation(OpenAnimationFinish);
            }
            else
            {
                OpenAnimationFinish();
            }
            
            if (_onOpen != null)
            {
                _onOpen.Invoke();
            }
        }

        public void Close()
        {
            if (!_isOpen)
            {
                return;
            }
            
            _isOpen = false;
            if (_animatorController != null)
            {
                _animatorController.PlayCloseAnimation(Disable);
            }
            else
            {
                Disable();
            }
        }

        /// <summary>
        /// Unlike Close, it skips the open check and any close animation and hides the object
        /// immediately.
        /// </summary>
        public void ForceClose()
        {
            _isOpen = false;
            if (_animatorController != null)
            {
                _animatorController.StopAnimation();
            }
            Disable();
        }

        public IPromise GetOpenAnimationPromise()
        {
            return _openAnimationPromise;
        }

        public IPromise GetDisablePromise()
        {
            return _disablePromise;
        }

        #endregion

        #region ---------- Private Methods ----------

        private void Disable()
        {
            // The flag is checked again because the close animation's callback can arrive after
            // Open was called anew; in that case the reopened window is left visible.
            if (!_isOpen)
            {
                gameObject.SetActive(false);
                _disablePromise?.Resolve();
            }
        }

        private void OpenAnimationFinish()
        {
            _openAnimationPromise.Resolve();
        }

        private void OnDisable()
        {
            // Reached when a parent or the component is turned off while the object itself is
            // still active. Deactivating the object keeps it hidden when the parent comes back.
            if (_isOpen)
            {
                ForceClose();
            }
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }

        #endregion
    }
}
