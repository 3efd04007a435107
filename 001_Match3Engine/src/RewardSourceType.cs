/*
 * Origin of a reward: default, purchase or tournament.
 */
using UnityEngine;

public enum RewardSourceType
{
    Default,
    Purchase,
    Tournament
}
