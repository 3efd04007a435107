/*
 * Serializable holder for an array of Vector2 points, where the default array is null.
 */
using System;
using UnityEngine;

[Serializable]
public struct pointsCoords
{
    public Vector2[] pointsCoord;
}
