/*
 * Serializable spawn description: an asset bundle object, a destroy delay, and local position,
 * rotation and scale vectors.
 */
using UnityEngine;

[System.Serializable]
public struct ObjInfo
{
    public AssetBundleGameObject objData;
    public float destroyDelay;

    /// <summary>
    /// Each vector's DropProperty attribute tags it with its local transform role.
    /// </summary>
    [DropProperty(DropPropertyAttribute.Type.LocalPosition)]
    public Vector3 m_position;

    [DropProperty(DropPropertyAttribute.Type.LocalRotation)]
    public Vector3 m_rotation;

    [DropProperty(DropPropertyAttribute.Type.LocalScale)]
    public Vector3 m_scale;
}
