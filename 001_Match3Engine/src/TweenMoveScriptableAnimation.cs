/*
 * Moves an object's local position between its cached startPosition and startPosition + _offset.
 * CreateTween builds a DOTween local move, GetAction sets the position directly from an eased
 * fraction, and Reset places the object where the chosen direction begins.
 */
using DG.Tweening;
using UnityEngine;

[CreateAssetMenu(fileName = "TweenMove", menuName = "Scriptable Objects/Building Animations/Tween Move")]
public class TweenMoveScriptableAnimation : TweenScriptableAnimation
{
    [SerializeField] private Vector3 _offset;
    [SerializeField] private MovementType _movementType;

    protected override Tween CreateTween(CachedGameObject cgo, float durationMultiplier = 1)
    {
        if (_movementType == MovementType.To)
        {
            // A To move ends at the offset. The other type returns to startPosition from
            // startPosition + _offset, which is where Reset puts the object.
            return cgo.gameObject.transform.DOLocalMove(cgo.startPosition + _offset, _duration * durationMultiplier);
        }
        else
        {
            return cgo.gameObject.transform.DOLocalMove(cgo.startPosition, _duration * durationMultiplier);
        }
    }

    protected override void GetAction(ISpecialTweenTarget target, float t)
    {
        // Example: with startPosition (0,0,0), offset (0,2,0) and k 0.25, a To move sets y to 0.5.
        float k = Evaluate(t);
        // GetAction expects a CachedGameObject; any other target type gives null here.
        CachedGameObject myTarget = target as CachedGameObject;
        
        if (_movementType == MovementType.To)
        {
            myTarget.gameObject.transform.localPosition = Vector3.Lerp(myTarget.startPosition, myTarget.startPosition + _offset, k);
        }
        else
        {
            myTarget.gameObject.transform.localPosition = Vector3.Lerp(myTarget.startPosition + _offset, myTarget.startPosition, k);
        }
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

}
