/*
 * Editor action that reverses child renderers' order, giving the last-found renderer sibling index
 * 0, the next 1, and so on.
 */
using UnityEngine;

public class ChangeSiblingIndex : MonoBehaviour {
    private SpriteRenderer[] go;

    [ContextMenu("SetNewIndex")]
    void ChangeIndex() {
        go = GetComponentsInChildren<SpriteRenderer>(true);
        int i = 0;
            for (int j = go.Length - 1; j >= 0; j--) {
            go[j].gameObject.transform.SetSiblingIndex(i);
            i++;
        }
    }
}
