/*
 * Serializable data for one bubble (image name, start position, waypoint path and debug colour),
 * with helpers that copy the 2D path into a 3D array, optionally in reverse order.
 */
using System;
using UnityEngine;

[Serializable]
public class BubbleSettings
{
    public string imageName;
    public Vector2 position;
    public Vector2[] path;
    public Color debugColor;

    public Vector3[] GetPath(bool inDirect = false)
    {
        var count =  path.Length;

        Vector3[] fixedPath = new Vector3[count];

        for(int i = 0; i < count; i++) {
            fixedPath[i] = inDirect ? path[count - 1 - i] : path[i];
        }

        return fixedPath;
    }

    /// <summary>
    /// Works like the first overload, but the array is one slot longer and ends with target. For
    /// example, three points reversed give path[2], path[1], path[0], target.
    /// </summary>
    public Vector3[] GetPath(Vector3 target, bool inDirect = false)
    {
        var count = path.Length;

        Vector3[] fixedPath = new Vector3[count + 1];

        for(int i = 0; i < count; i++) {
            fixedPath[i] = !inDirect ? path[i] : path[count - 1 - i];
        }

        fixedPath[count] = target;

        return fixedPath;
    }
}
