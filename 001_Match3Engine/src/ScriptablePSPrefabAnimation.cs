/*
 * Asset that builds an animation emitting a particle prefab at a building object's recorded
 * particle position, after a delay scaled by the duration multiplier.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PSPrefabEmitter", menuName = "Scriptable Objects/Building Animations/Particle System Emitter Prefab")]
public class ScriptablePSPrefabAnimation : ScriptableAnimation
{
	[SerializeField] private float _delay;
	[SerializeField] private ParticleSystem _psPrefab;

	[SerializeField] private Color _color;

	//there are might be default effects or effects with random behavior in position
	[SerializeField] public float _radius;

	public override IBuildingAnimation CreateAnimation(CachedGameObject cgo, ScriptableAnimationParams animParams, float durationMultiplier = 1)
	{
		// Example: a delay of 0.5 with multiplier 2 gives 1 second.
		float delay = _delay * durationMultiplier;
		PSEmitParams emitParams;
		emitParams.startColor = _color;
		// A positive radius selects Circle scatter; otherwise Box, which GetUnityEmitParams treats
		// as an exact position.
		emitParams.shapeType = _radius > 0 ? ParticleSystemShapeType.Circle : ParticleSystemShapeType.Box;
		emitParams.radius = _radius;
		// Adds the parent's world position to the recorded local offset, so cgo must have particle
		// info recorded.
		emitParams.position = cgo.particleInfo.parentObj.position + cgo.particleInfo.pos;
		return new BuildingPSPrefabEmitter(_psPrefab,emitParams,delay);
	}

	public override void Reset(CachedGameObject cgo)
	{
	}

	public override float CalculateDuration()
	{
		return _delay;
	}
}
