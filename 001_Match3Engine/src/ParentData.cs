/*
 * Serializable parent transform entry; the skin and starting local pose are hidden from the
 * Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class ParentData
{
    public Transform Transform;

    [HideInInspector]
    public Transform BuildingSkin;

    [HideInInspector]
    public Quaternion StartLocalRotation;

    [HideInInspector]
    public Vector3 StartLocalPos;
}
