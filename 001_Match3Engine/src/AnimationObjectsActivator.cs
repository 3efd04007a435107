/*
 * Keeps a list of named GameObjects that animations switch on and off, hiding all of them at
 * Start. Callers turn entries on or off by name, and entries with no object are skipped
 * everywhere.
 */
using UnityEngine;

public class AnimationObjectsActivator : MonoBehaviour {
    
    [System.Serializable]
    public struct AnimationObjectData {
        public string animName;
        public GameObject gObject;
    }

    public AnimationObjectData[] animObjects;
    public bool OnlyOneObjActive = true;
    

    public void Start() {
        foreach (var item in animObjects) {
            if (item.gObject == null) { continue; }
            item.gObject.SetActive(false);
        }
    }

    public void SetActiveGameObject(string animName, bool isActive) {
        foreach (var item in animObjects) {
            if (item.gObject == null) { continue; }
            // With OnlyOneObjActive every entry is hidden first, so matching entries end up with
            // isActive and all others off; the name match is exact, and every entry sharing the
            // name is affected.
            if (OnlyOneObjActive) {
                item.gObject.SetActive(false);
            }
            if (item.animName.Equals(animName)) {
                item.gObject.SetActive(isActive);
            }
        }
    }
    
    public void DeactivateAll() {
        foreach (var item in animObjects) {
            if (item.gObject == null) { continue; }
            item.gObject.SetActive(false);
        }
    }
}
