/*
 * Pairs a button color with its sprite in a struct that Unity can serialize.
 */
using System;
using UnityEngine;

public enum ButtonColor
{
    GREEN,
    RED,
    BLUE,
    DARK_BLUE,
    GRAY
}

[Serializable]
public struct ButtonColorSprite
{
    public ButtonColor Color;
    public Sprite Sprite;
}
