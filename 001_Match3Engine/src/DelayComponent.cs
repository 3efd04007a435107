/*
 * Pairs a game object with a float delay in a serializable struct.
 */
using System;
using UnityEngine;

[Serializable]
public struct DelayComponent
{
    public GameObject GameObject;
    public float Delay;
}
