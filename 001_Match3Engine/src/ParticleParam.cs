/*
 * Serializable particle setup. ParticleInfo holds a parent and transform values. ParticleParam
 * names an animation, its particle object, a spawn parent and a local anchor position.
 */
using UnityEngine;

[System.Serializable]
public struct ParticleInfo
{
    public Transform parentObj;
    public Vector3 pos;
    public Vector3 scale;
    public Vector3 rot;
}

[System.Serializable]
public struct ParticleParam
{
    public string animationName;
    public GameObject ps;
    public Transform spawnParent;

    [DropProperty(DropPropertyAttribute.Type.LocalPosition)]
    public Vector3 particlesAnchor;
}
