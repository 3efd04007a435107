/*
 * Field-only property attribute that carries a Type, read back through the public type field.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class DropdownListAttributeAttribute : PropertyAttribute
{
    public readonly Type type;
        
    public DropdownListAttributeAttribute(Type type)
    {
        this.type = type;
    }
}
