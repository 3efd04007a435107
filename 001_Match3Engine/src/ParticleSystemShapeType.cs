/*
 * Emission shape choice, plus the parameters for emitting particles at a position with a radius
 * and a start color.
 */
using UnityEngine;

public enum ParticleSystemShapeType
{
    Box,
    Circle
}

public struct PSEmitParams
{
    public Vector3 position;
    public ParticleSystemShapeType shapeType;
    public float radius;
    public Color startColor;
}
