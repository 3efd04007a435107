/*
 * Maps a reward's type to the view (UiReward prefab) that shows it in an event's dialogs (the daily
 * tasks'); the first matching entry wins, and null means the type has no view.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RewardBundlePrefabGetter", menuName = "SpecialEvent/RewardBundlePrefabGetter")]
public class RewardBundlePrefabGetter : ScriptableObject
{
	[SerializeField]
	private RewardBundlePrefab[] _prefabs;

	public UiReward GetUiPrefab(RewardType reward)
	{
		for (int i = 0; i < _prefabs.Length; i++)
		{
			if (_prefabs[i].reward == reward)
			{
				return _prefabs[i].prefab;
			}
		}
		return null;
	}
}
