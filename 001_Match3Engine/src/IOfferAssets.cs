/*
 * Supplies an offer's notification prefab, its window name and a UI element prefab for each skin.
 */
using UnityEngine;

public interface IOfferAssets
{
    GameObject GetNotificationElementPrefab();
    string GetWindowName();
    GameObject GetUiElementPrefab(int skinId);
}
