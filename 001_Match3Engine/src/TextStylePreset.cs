/*
 * Maps a default, highlighted or disabled state to a text style.
 */
using UnityEngine;

public enum TextStylePresetType
{
    DEFAULT,
    HIGHLIGHTED,
    DISABLED,
}

[System.Serializable]
public struct TextStylePreset
{
    public TextStylePresetType type;
    public TextStyleBase style;
}
