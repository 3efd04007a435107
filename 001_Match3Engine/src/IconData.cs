/*
 * Serializable special event icon entry: a string id, an anchor and a prefab reference.
 */
using UnityEngine;
using UnityEngine.UI;
using Dialog.ReferenceSO;

[System.Serializable]
public struct IconData
{
    public string id;

    public UISpecialEventIconAnchor anchor;

    public BaseGameObjectReference prefab;
}
