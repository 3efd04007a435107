/*
 * Flags enum whose values combine, so MainScene | Island equals 3.
 */
using System;
using UnityEngine;

[Flags]
public enum LocationOptions
{
    MainScene = 1,
    Island = 2
}
