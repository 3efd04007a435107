/*
 * Horizontal or vertical Axis enum, plus a serializable pair of a building name and a
 * customization name.
 */
using UnityEngine;

public enum Axis
{
    Horizontal,
    Vertical
}

[System.Serializable]
public struct DisableData
{
    public string BuildingName;

    public string CustomizationName;
}
