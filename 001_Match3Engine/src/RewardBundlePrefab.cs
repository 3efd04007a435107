/*
 * One entry of RewardBundlePrefabGetter: the view that shows a reward's type.
 */
using System;

[Serializable]
public class RewardBundlePrefab
{
	public RewardType reward;

	public UiReward prefab;
}
