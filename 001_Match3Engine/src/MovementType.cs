/*
 * Direction of a movement: from or to; out (a building skin's parts set back at their start and
 * moved out from there, BuildingSkinMoveChildItem).
 */
using UnityEngine;

public enum MovementType
{
    From,
    To,
    Out
}
