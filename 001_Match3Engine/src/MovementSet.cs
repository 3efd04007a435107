/*
 * Serializable animal movement type paired with an integer weight.
 */
using UnityEngine;

[System.Serializable]
public struct MovementSet
{
    public AnimalMovementType type;
    public int weight;

}
