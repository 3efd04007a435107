/*
 * Before and after callbacks with a float delay; it lacks Serializable, so Unity never serializes
 * it.
 */
using UnityEngine;
using UnityEngine.Rendering;

public struct ActionData
{
    public System.Action actionBefore;
    public System.Action actionAfter;
    public float delay;
}
