/*
 * Click feedback that squashes animRoot wider and shorter, then restores it, in two steps of
 * animDuration each.
 */
using UnityEngine;
using DG.Tweening;

public class DefaultBuildingTweenAnimation : BuildingAnimation
{
    public Transform animRoot;
    public float animDuration = 0.15f;
    public float minScaleY = 0.94f;
    public float minScaleX = 1.06f;
    private float _endAnimTime;
    Transform _transform;

    public void Start()
    {
        DG.Tweening.DOTween.Init();
        _transform = transform;
    }

    public override void AnimateClick()
    {
        // Clicks during a running squash are ignored; for example, with 0.15 s per step, the next
        // click is accepted only after 0.3 s.
        if (_endAnimTime < Time.time)
        {
            var yScale = _transform.localScale.y;
            _endAnimTime = Time.time + 2 * animDuration;
            DOTween.Sequence()
               .Append(animRoot.DOScale(new Vector3(_transform.localScale.x * minScaleX, yScale * minScaleY, _transform.localScale.z), animDuration))
               .Append(animRoot.DOScale(new Vector3(_transform.localScale.x, yScale, _transform.localScale.z), animDuration));
        }
    }
}
