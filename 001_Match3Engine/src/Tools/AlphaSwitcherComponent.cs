/*
 * Fades a CanvasGroup in to AlphaValue or out to zero over Duration using DOTween. Start events
 * fire at once, and end events fire when the tween completes. The latest tween is kept so that
 * Disable and OnDisable can kill it. A separate serializable Events class groups the same four
 * events.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Tools
{
    public class AlphaSwitcherComponent : MonoBehaviour
    {
        [SerializeField]
        public CanvasGroup Panel;
        [SerializeField]
        public float Duration = 1;
        [SerializeField] public float AlphaValue = 1;
        
        [SerializeField] private UnityEvent OnShowStart;
        [SerializeField] private UnityEvent OnShowEnd;
        [SerializeField] private UnityEvent OnHideStart;
        [SerializeField] private UnityEvent OnHideEnd;

        private Tweener AlphaTweener;

        [ContextMenu("Show")]
        public void Show()
        {
            // Start events fire even without a Panel, but then no tween is created and the
            // matching end event does not fire.
            OnShowStart.Invoke();
            if (Panel)
            {
                AlphaTweener = Panel.DOFade(AlphaValue, Duration).OnComplete(OnShowEnd.Invoke);
            }
        }

        [ContextMenu("Hide")]
        public void Hide()
        {
            OnHideStart.Invoke();
            if (Panel)
            {
                AlphaTweener = Panel.DOFade(0, Duration).OnComplete(OnHideEnd.Invoke);
            }
        }

        [ContextMenu("Hide Immediately")]
        public void HideImideatly()
        {
            if (Panel)
            {
                // A zero-length fade sets the panel straight to transparent and raises neither
                // hide event.
                AlphaTweener = Panel.DOFade(0, 0);
            }
        }

        public void Disable()
        {
            // Killing the running tween first stops it from completing and firing its end event
            // before the hide fade starts.
            AlphaTweener?.Kill();
            Hide();
        }

        private void OnDisable()
        {
            // Kills the tween without completing it, so its pending end event does not fire once
            // the object is disabled.
            AlphaTweener?.Kill();
        }
    }

    [SerializeField]
    public class Events
    {
        public UnityEvent OnShowStart;
        public UnityEvent OnShowEnd;
        public UnityEvent OnHideStart;
        public UnityEvent OnHideEnd;
    }
}
