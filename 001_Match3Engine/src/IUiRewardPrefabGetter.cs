/*
 * Maps a reward to the UI prefab that displays it.
 */
using UnityEngine;

public interface IUiRewardPrefabGetter
{
    UiReward GetUiPrefab(BaseReward reward);
}
