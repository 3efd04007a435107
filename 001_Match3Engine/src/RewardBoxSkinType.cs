/*
 * Color variants for reward box skins.
 */
using UnityEngine;

public enum RewardBoxSkinType
{
    Yellow,
    Blue,
    Green,
    Purple
}
