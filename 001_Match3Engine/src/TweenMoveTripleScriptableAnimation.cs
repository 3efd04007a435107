/*
 * Moves local position with a separate easing curve for each axis, so x, y and z can each follow
 * their own timing. CreateAnimation builds three paused DOTween single-axis moves that share the
 * scaled duration and delay, and wraps them in one BuildingMultiTweener. GetAction produces the
 * same motion by hand from the per-axis fractions returned by Evaluate. Reset places the object at
 * the start of the chosen direction.
 */
using DG.Tweening;
using UnityEngine;

[CreateAssetMenu(fileName = "TweenMoveTriple", menuName = "Scriptable Objects/Building Animations/Tween Move Triple")]
public class TweenMoveTripleScriptableAnimation : TweenTripleScriptableAnimation
{
    [SerializeField] private Vector3 _offset;
    [SerializeField] private MovementType _movementType;

    public override IBuildingAnimation CreateAnimation(CachedGameObject cgo, ScriptableAnimationParams animParams, float durationMultiplier = 1)
    {
        // The To target is startPosition + _offset. For the other type the target is
        // startPosition, with Reset having moved the object to the offset first.
        Vector3 moveTo = _movementType == MovementType.To ? cgo.startPosition + _offset : cgo.startPosition;
        // Each tween is paused so none of them runs before the wrapper starts it. Each axis gets
        // its own curve.
        var tweens = new Tween[]{
            cgo.gameObject.transform.DOLocalMoveX(moveTo.x, _duration * durationMultiplier).SetDelay(_delay * durationMultiplier).SetEase(_ease, _easeCurveX.curve).Pause(),
            cgo.gameObject.transform.DOLocalMoveY(moveTo.y, _duration * durationMultiplier).SetDelay(_delay * durationMultiplier).SetEase(_ease, _easeCurveY.curve).Pause(),
            cgo.gameObject.transform.DOLocalMoveZ(moveTo.z, _duration * durationMultiplier).SetDelay(_delay * durationMultiplier).SetEase(_ease, _easeCurveZ.curve).Pause()
        };
        return new BuildingMultiTweener(tweens);
    }

    public override void Reset(CachedGameObject cgo)
    {
        if (_movementType == MovementType.To)
        {
            cgo.gameObject.transform.localPosition = cgo.startPosition;

        }
        else
        {
            cgo.gameObject.transform.localPosition = cgo.startPosition + _offset;
        }
    }

    protected override void GetAction(ISpecialTweenTarget target, float t)
    {
        // k holds one eased fraction per axis. Example: starting from zero with offset (2,4,0) and
        // k (0.5,0.25,1), a To move gives (1,1,0).
        Vector3 k = Evaluate(t);
        CachedGameObject myTarget = target as CachedGameObject;
        if (_movementType == MovementType.To)
        {
            // Mathf.Lerp clamps k to 0..1, so any overshoot in a curve is cut off on this path.
            float x = Mathf.Lerp(myTarget.startPosition.x, myTarget.startPosition.x + _offset.x, k.x);
            float y = Mathf.Lerp(myTarget.startPosition.y, myTarget.startPosition.y + _offset.y, k.y);
            float z = Mathf.Lerp(myTarget.startPosition.z, myTarget.startPosition.z + _offset.z, k.z);
            myTarget.gameObject.transform.localPosition = new Vector3(x, y, z);

        }
        else
        {
            float x = Mathf.Lerp(myTarget.startPosition.x + _offset.x, myTarget.startPosition.x, k.x);
            float y = Mathf.Lerp(myTarget.startPosition.y + _offset.y, myTarget.startPosition.y, k.y);
            float z = Mathf.Lerp(myTarget.startPosition.z + _offset.z, myTarget.startPosition.z, k.z);
            myTarget.gameObject.transform.localPosition = new Vector3(x, y, z);
        }
    }
}
