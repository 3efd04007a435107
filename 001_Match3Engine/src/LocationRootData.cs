/*
 * Serializable pair that maps a string id to a root Transform.
 */
using I2.Loc;
using Spine.Unity;
using UnityEngine;

[System.Serializable]
public struct LocationRootData
{
    public string id;
    public Transform root;
}
