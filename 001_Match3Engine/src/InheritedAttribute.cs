using System;
using UnityEngine;

/// <summary>
/// Attribute to speficy, that only values inherited from specified class should be shown in inVector8 editor.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class InheritedAttribute : PropertyAttribute
{
    public readonly Type type;

    public InheritedAttribute(Type type)
    {
        this.type = type;
    }
}
