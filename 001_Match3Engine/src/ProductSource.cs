/*
 * Asset base type whose subclasses build a reward for an amount.
 */
using UnityEngine;

public abstract class ProductSource : ScriptableObject
{
    public abstract BaseReward GetBaseReward(int amount);
}
