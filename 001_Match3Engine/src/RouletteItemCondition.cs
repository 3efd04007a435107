/*
 * Base for item conditions that compare against a text value.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class RouletteItemCondition
{
    [SerializeField] protected string _conditionValue;
    [SerializeField] private bool _check;

    protected abstract bool CheckCondition();

    public bool Check()
    {
        // With the flag off, the subclass test is never run.
        return !_check || CheckCondition();
    }
}
