/*
 * Serializable scale data made of a Vector2 ratio and a float scale.
 */
using System;
using UnityEngine;

[Serializable]
public struct SpineScaleData
{
    public Vector2 ratio;
    public float scale;
}
