/*
 * Serializable pair that links an integer point to a float slider value.
 */
using UnityEngine;

[System.Serializable]
public struct PointSliderData
{
    public int Point;
    public float Value;
}
