/*
 * Serializable mapping of a reward box skin type to a name.
 */
using UnityEngine;

[System.Serializable]
public struct RewardBoxSkin
{
    public RewardBoxSkinType type;
    public string name;
}
