/*
 * A reward given in amounts, with UI prefabs and movement tracking by source.
 */
using UnityEngine;

public interface ICountableRewardSource 
{
    void Receive(int amount);
    GameObject GetUiPrefab();
    GameObject GetUiPrefabForReceived();

    void TrackProductMovement(ProductMovementSource source, int amount);
}
