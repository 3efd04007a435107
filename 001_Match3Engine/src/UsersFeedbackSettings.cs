/*
 * Settings for when feedback is requested: a seed range, a minimum delay, and a rule that fires
 * every range-width levels starting at the seed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UsersFeedbackSettings", menuName = "Scriptable Objects/UsersFeedbackSettings")]
public class UsersFeedbackSettings : ScriptableObject
{
	[SerializeField] private int _minLevelSeed;
	[SerializeField] private int _maxLevelSeed;
	[SerializeField] private int _minDelayInSeconds;

	public int MinDelayInSeconds => _minDelayInSeconds;

	public int GetRandomSeed(int seed)
	{
		if(seed < _minLevelSeed || seed > _maxLevelSeed)
		{
			// Range's int maximum is exclusive, so the +1 makes _maxLevelSeed reachable.
			return UnityEngine.Random.Range(_minLevelSeed, _maxLevelSeed + 1);
		}
		else
		{
			return seed;
		}
	}

	public bool ShouldDisplay(int level, int seed)
	{
		if (level < seed)
			return false;

		var interval = (_maxLevelSeed - _minLevelSeed + 1);

		// With min 3 and max 7, interval is 5, so seed 4 fires at levels 4, 9, 14 and so on.
		return ((level - seed) % interval) == 0;
	}
}
