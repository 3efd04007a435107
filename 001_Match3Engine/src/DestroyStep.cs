using UnityEngine;


public class DestroyStep : MonoBehaviour {
    [ContextMenu("Clean")]
    void Clean() {
        Transform[] buildItems = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < buildItems.Length; i++) {
            i = i + 1;
            DestroyImmediate(buildItems[i].gameObject);
        }
    }
}
