/*
 * Editor context-menu action: for each BuildingGameObject below this object, including inactive
 * ones, every descendant of each "Var_" skin gets a BuildingInteract that handles presses, a
 * trigger BoxCollider and the owning building as its target.
 */
using UnityEngine;

public class AddedBuildingInteract : MonoBehaviour {
    [ContextMenu("Add")]
    void AddBuildingInteract() {
        BuildingGameObject[] objects = GetComponentsInChildren<BuildingGameObject>(true);
        for (int i = 0; i < objects.Length; i++) {
            // Only skin index 1 decides whether a building is processed, so each building needs at
            // least two skins.
            if(objects[i].buildingSkins[1].gameObject.name.Contains("Var_")) {
                BuildingGameObject buildingMap = objects[i];
                for (int k = 0; k < objects[i].buildingSkins.Length; k++) {
                    if (objects[i].buildingSkins[k].gameObject.name.Contains("Var_")) {
                        Transform[] tr = objects[i].buildingSkins[k].gameObject.GetComponentsInChildren<Transform>(true);
                        // Starting at 1 skips the skin's own transform, which comes first in the
                        // array.
                        for (int j = 1; j < tr.Length; j++) {
                            tr[j].gameObject.AddComponent<BuildingInteract>();
                            BuildingInteract buildingInteract = tr[j].gameObject.GetComponent<BuildingInteract>();
                            BoxCollider buildingCollider = tr[j].gameObject.GetComponent<BoxCollider>();
                            buildingCollider.isTrigger = true;
                            buildingInteract.handlePressEvent = true;
                            buildingInteract.arrowIconAttachPoint = buildingInteract.gameObject.transform;
                            buildingInteract.targetBuilding = buildingMap;
                        }
                    }
                }
            }
        }
    }
}
