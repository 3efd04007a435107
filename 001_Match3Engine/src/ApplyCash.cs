/*
 * Editor context-menu action that first logs an error, with the owning object as context, for
 * every null entry in each child BuildingTemplateTransitionAnimation's _gameObjects, then stores
 * all those components, including inactive ones, and calls CreateCachedGameObjects on each.
 */
using UnityEngine;

public class ApplyCash : MonoBehaviour {

    public BuildingTemplateTransitionAnimation[] buildingTemplateTransitions;

    [ContextMenu("ApplyCash")]
    void CashApplay() {
        BuildingTemplateTransitionAnimation[] buildingTr = GetComponentsInChildren<BuildingTemplateTransitionAnimation>(true);
        for (int i = 0; i < buildingTr.Length; i++) {
            for (int j = 0; j < buildingTr[i].GetCachedGameObjects().Length; j++) {
                for (int k = 0; k < buildingTr[i]._gameObjects.Length; k++) {
                    if(buildingTr[i]._gameObjects[k] == null) {
                        Debug.LogError("Animation's link is absent! " + j, buildingTr[i].gameObject);
                    }
                }
            }
        }
        // Kept in the public field so the found components stay visible in the Inspector.
        buildingTemplateTransitions = GetComponentsInChildren<BuildingTemplateTransitionAnimation>(true);
        for (int i = 0; i < buildingTemplateTransitions.Length; i++) {
            buildingTemplateTransitions[i].CreateCachedGameObjects();
        }
    }
}
