/*
 * Editor action that destroys every active descendant of this object while keeping the object
 * itself, whose transform comes first.
 */
using UnityEngine;


public class DestroyStep : MonoBehaviour {
    [ContextMenu("Clean")]
    void Clean() {
        Transform[] buildItems = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i + 1 < buildItems.Length; ) {
            i = i + 1;
            if (buildItems[i] != null)
                DestroyImmediate(buildItems[i].gameObject);
        }
    }
}
