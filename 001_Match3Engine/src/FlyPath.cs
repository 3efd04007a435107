/*
 * Serializable list of transforms whose current world positions GetPath copies into a new array.
 */
using UnityEngine;

[System.Serializable]
public class FlyPath {
    public Transform[] path;

    public Vector3[] GetPath() {
        Vector3[] result = new Vector3[path.Length];
        for(int i = 0; i < result.Length; ++i) {
            result[i] = path[i].position;
        }

        return result;
    }
}
