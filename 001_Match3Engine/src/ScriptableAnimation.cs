/*
 * A building animation template kept as an asset: it puts a cached building object back to its
 * start state, makes the playable animation for it (slowed or sped up by a duration multiplier)
 * and tells how long that animation lasts.
 */
using UnityEngine;

public abstract class ScriptableAnimation : ScriptableObject
{
	public abstract IBuildingAnimation CreateAnimation(CachedGameObject cgo, ScriptableAnimationParams animParams, float durationMultiplier = 1);

	public abstract void Reset(CachedGameObject cgo);

	public abstract float CalculateDuration();
}
