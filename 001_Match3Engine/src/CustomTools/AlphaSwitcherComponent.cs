/*
 * Fades a CanvasGroup's alpha in and out with DOTween and fires inspector-assigned UnityEvents
 * around each fade. Show and Hide raise their start event at once, even when no Panel is assigned.
 * Their end event is raised from the tween's completion callback. The latest tween is kept so that
 * Disable and OnDisable can kill it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

namespace CustomTools
{
    public class AlphaSwitcherComponent : MonoBehaviour
    {
        [SerializeField] public CanvasGroup Panel;
        [SerializeField] public float Duration = 1f;
        [SerializeField] public float AlphaValue = 1f;

        [SerializeField]
        private UnityEvent OnShowStart;
        [SerializeField]
        private UnityEvent OnShowEnd;

        [SerializeField]
        private UnityEvent OnHideStart;
        [SerializeField]
        private UnityEvent OnHideEnd;

        /// <summary>
        /// Holds only the most recent fade. A new Show or Hide overwrites it without killing the
        /// previous tween.
        /// </summary>
        private Tweener AlphaTweener;

        [ContextMenu("Show")]
        public void Show()
        {
            OnShowStart.Invoke();

            if (Panel)
                AlphaTweener = Panel.DOFade(AlphaValue, Duration).OnComplete(OnShowEnd.Invoke);
        }

        [ContextMenu("Hide")]
        public void Hide()
        {
            OnHideStart.Invoke();

            if (Panel)
                AlphaTweener = Panel.DOFade(0f, Duration).OnComplete(OnHideEnd.Invoke);
        }
        [ContextMenu("Hide Immediately")]
        public void HideImideatly()
        {
            if (Panel)
                AlphaTweener = Panel.DOFade(0, 0f);
        }
        public void Disable()
        {
            AlphaTweener?.Kill();
            // Killing first stops a running fade before Hide starts, so that fade's end event does
            // not fire.
            Hide();
        }
        private void OnDisable()
        {
            if (AlphaTweener != null)
            {
                // Passing false kills the tween without completing it, so the pending end event is
                // not raised.
                AlphaTweener.Kill(false);
            }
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
