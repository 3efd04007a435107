// Stand-in for DOTween's DOTweenAnimation: a component that holds one tween set up in its fields (what
// it animates, the end value, duration, delay, ease, loops, id). The tween is made at Awake with the
// component's game object as its target, and plays at Start when autoPlay is on.
using UnityEngine;

namespace DG.Tweening
{
    public partial class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType
        {
            None,
            Move,
            LocalMove,
            Rotate,
            LocalRotate,
            Scale,
            Color,
            Fade
        }

        public AnimationType animationType;
        public string id = "";
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true;
        public bool autoKill;
        public float endValueFloat;
        public Vector3 endValueV3;
        public Color endValueColor = Color.white;
        public Tween tween;

        private bool _played;

        private void Awake()
        {
            CreateTween();
        }

        private void Start()
        {
            if (autoPlay && !_played && tween != null) tween.Play();
        }

        private void OnDestroy()
        {
            if (tween != null) tween.Kill();
            tween = null;
        }

        private void CreateTween()
        {
            if (tween != null && tween.active && !tween.nested) tween.Kill();
            Tween t = null;
            var tr = transform;
            switch (animationType)
            {
                case AnimationType.Move: t = tr.DOMove(endValueV3, duration); break;
                case AnimationType.LocalMove: t = tr.DOLocalMove(endValueV3, duration); break;
                case AnimationType.Rotate: t = DOTween.To(() => tr.eulerAngles, x => tr.eulerAngles = x, endValueV3, duration); break;
                case AnimationType.LocalRotate: t = tr.DOLocalRotate(endValueV3, duration); break;
                case AnimationType.Scale: t = tr.DOScale(endValueV3, duration); break;
                case AnimationType.Color:
                case AnimationType.Fade:
                    CreateGraphicTween(ref t);
                    if (t == null) CreateRendererTween(ref t);
                    break;
            }
            tween = t;
            if (t == null) return;
            t.target = gameObject;
            t.id = id;
            t.delay = delay;
            t.SetEase(easeType).SetLoops(loops, loopType);
            t.autoKill = autoKill;
            t.playing = false;
        }

        // The UI module makes the color and fade tweens of a Graphic or CanvasGroup, the engine module those
        // of a SpriteRenderer.
        partial void CreateGraphicTween(ref Tween t);

        partial void CreateRendererTween(ref Tween t);

        public void DORestart(bool fromHere = false)
        {
            _played = true;
            if (tween == null || !tween.active || fromHere) CreateTween();
            if (tween != null) tween.Restart();
        }

        public void DORestartById(string id)
        {
            if (this.id == id) DORestart();
        }

        public void DOPause()
        {
            if (tween != null) tween.Pause();
        }
    }
}
