/*
 * Names the movement patterns an animal can follow, with None first.
 */
using UnityEngine;
using ModestTree;

#pragma warning disable 0649

public enum AnimalMovementType 
{
    None,
    Spiral,
    Sinusoidal,
    Linear,
    Waypoints
}
