/*
 * Building animation asset tweening the object's sprite colour to the set colour (To) or back to
 * its start colour (From).
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves a building sprite's colour between its cached start colour and _color. CreateTween builds
/// a DOTween tween for this, GetAction sets the colour directly for a given progress, and Reset
/// puts the colour where the chosen direction begins.
/// </summary>
[CreateAssetMenu(fileName = "TweenColor", menuName = "Scriptable Objects/Building Animations/Tween Color")]
public class TweenColorScriptableAnimation : TweenScriptableAnimation
{
	[SerializeField] protected Color _color = Color.white;
	[SerializeField] protected MovementType _movementType;

	protected override Tween CreateTween(CachedGameObject cgo, float durationMultiplier = 1)
	{
		if (_movementType == MovementType.To)
		{
			return cgo.spriteRenderer.DOColor(_color, _duration * durationMultiplier);
		}
		else
		{
			// Tweens from the sprite's current colour back to startColor.
			return cgo.spriteRenderer.DOColor(cgo.startColor, _duration * durationMultiplier);
		}
	}

	protected override void GetAction(ISpecialTweenTarget target, float t)
	{
		// k is the lerp weight that Evaluate gives for t; for example, k 0.5 gives the midpoint of
		// the two colours.
		float k = Evaluate(t);
		CachedGameObject myTarget = target as CachedGameObject;

		if (_movementType == MovementType.To)
		{
			myTarget.spriteRenderer.color = Color.Lerp(myTarget.startColor, _color, k);
		}
		else
		{
			myTarget.spriteRenderer.color = Color.Lerp(_color, myTarget.startColor, k);
		}
	}

	public override void Reset(CachedGameObject cgo)
	{
		if (cgo.spriteRenderer == null)
		{
			return;
		}
		// Matches GetAction at k 0: To begins at startColor, From begins at _color.
		cgo.spriteRenderer.color = _movementType == MovementType.To ? cgo.startColor : _color;
	}
}
