/*
 * Serializable record naming a material by bundle, path and GUID, with an Inspector-hidden
 * Material reference.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterailData
{
    [AssetBundle("materialGUID")]
    public string bundleName;
    public string materialPath;
    [AssetPath(typeof(Material), "materialPath", "bundleName", "", true)]
    public string materialGUID;
    [UnityEngine.HideInInspector]
    public Material m_material;
}
