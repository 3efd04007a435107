/*
 * Names curve colors: Red is 0, Yellow 1, Green 3 and Blue 4, so 2 is unused.
 */
using DG.Tweening;
using UnityEngine;

#pragma warning disable 0649

public enum CurveColor
{
    Red,
    Yellow,
    Green = 3,
    Blue
}
