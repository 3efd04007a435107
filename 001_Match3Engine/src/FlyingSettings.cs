/*
 * Editor-creatable asset holding the curve and duration for an element's flying move.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ElementFlyingSettings", menuName = "Scriptable Objects/ElementFlyingSettings")]
public class FlyingSettings : ScriptableObject
{
    public AnimationCurve moveCurve;
    public float moveDuration;
}
