/*
 * Old and new building and skin names, pairing what is replaced with its replacement.
 */
using UnityEngine;

[System.Serializable]
public struct BuildingData
{
    public string OldBuildingName;

    public string OldSkinName;

    public string NewBuildingName;

    public string NewSkinName;
}
