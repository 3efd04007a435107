/*
 * Parameter struct that holds one particle GameObject reference.
 */
using UnityEngine;

public struct ScriptableAnimationParams
{
    public GameObject particle;
}
