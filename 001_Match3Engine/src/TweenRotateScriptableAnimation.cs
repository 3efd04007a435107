/*
 * Rotates between the cached localRotation, given as Euler angles, and _rotation. _rotation is an
 * absolute angle, not an offset from the start. CreateTween uses DOLocalRotate with _rotateMode,
 * GetAction interpolates the Euler angles directly, and Reset sets the starting angle for the
 * chosen direction.
 */
using DG.Tweening;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TweenRotate", menuName = "Scriptable Objects/Building Animations/Tween Rotate")]
public class TweenRotateScriptableAnimation : TweenScriptableAnimation
{
    [SerializeField] private Vector3 _rotation;
    [SerializeField] private MovementType _movementType;
    [SerializeField] private RotateMode _rotateMode;

    protected override Tween CreateTween(CachedGameObject cgo, float durationMultiplier = 1)
    {
        if (_movementType == MovementType.To)
        {
            return cgo.gameObject.transform.DOLocalRotate(_rotation, _duration * durationMultiplier, _rotateMode);
        }
        else
        {
            return cgo.gameObject.transform.DOLocalRotate(cgo.localRotation, _duration * durationMultiplier, _rotateMode);
        }
    }

    protected override void GetAction(ISpecialTweenTarget target, float t)
    {
        float k = Evaluate(t);
        CachedGameObject myTarget = target as CachedGameObject;

        if (_movementType == MovementType.To)
        {
            // The Euler components are interpolated, not quaternions. From (0,0,0) to (0,0,270), k
            // 0.5 gives z 135, following the numeric path. Vector3.Lerp clamps k to 0..1.
            myTarget.gameObject.transform.localRotation = Quaternion.Euler(Vector3.Lerp(myTarget.localRotation, _rotation, k));
        }
        else
        {
            myTarget.gameObject.transform.localRotation = Quaternion.Euler(Vector3.Lerp(_rotation, myTarget.localRotation, k));
        }
    }

    public override void Reset(CachedGameObject cgo)
    {
        if (_movementType == MovementType.To)
        {
            cgo.gameObject.transform.localRotation = Quaternion.Euler(cgo.localRotation);

        }
        else
        {
            // The other direction starts at _rotation and ends at the cached angles.
            cgo.gameObject.transform.localRotation = Quaternion.Euler(_rotation);
        }
    }
}
