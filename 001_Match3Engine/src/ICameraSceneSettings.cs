/*
 * Gives a projection coefficient for two points and tells whether a named scene variant is active.
 */
using UnityEngine;

public interface ICameraSceneSettings
{
    float GetProjectionCoef(Vector3 a, Vector3 b);
    bool IsSceneVariantActive(string name);
}
