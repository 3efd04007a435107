/*
 * Plays the inherited curve-driven camera move, then passes each later Move call to another
 * movement once scaled elapsed time passes 1, so the camera keeps following targets given after
 * the curve ends.
 */
using UnityEngine;

public class AnimCurveCameraMovementWithFallback : AnimCurveCameraMovement
{
    private ICameraMovement _fallbackMovement;
    
    public AnimCurveCameraMovementWithFallback(Vector2 startPosition, AnimationCurve curve, ICameraMovement fallbackMovement, float durationMultiplier = 1f) :
        base(startPosition, curve, durationMultiplier)
    {
        _fallbackMovement = fallbackMovement;
    }

    public override Vector2 Move(Transform currentTransform, Vector2 targetPosition)
    {
        if (IsCurveEnded())
        {
            return _fallbackMovement.Move(currentTransform, targetPosition);
        }
        
        return base.Move(currentTransform, targetPosition);
    }
}
