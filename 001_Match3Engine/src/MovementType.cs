/*
 * Direction of a movement: from or to.
 */
using UnityEngine;

public enum MovementType
{
    From,
    To
}
