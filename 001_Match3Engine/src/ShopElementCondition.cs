/*
 * Serializable condition that pairs a value string with a check flag.
 */
using System;

[Serializable]
public struct ShopElementCondition
{
    public string conditionValue;
    public bool check;
}
