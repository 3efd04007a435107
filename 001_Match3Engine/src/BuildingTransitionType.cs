/*
 * Names the kinds of building transition; None, value 0, is the default.
 */
using DG.Tweening;
using UnityEngine;

public enum BuildingTransitionType
{
    None,
    Progress,
    FreeCustomization,
    MakeCustomizable,
    PreviewCustomization
}
