/*
 * Field-only PropertyAttribute that stores a member name and an object value as readonly data; the
 * class itself does nothing with them.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class ShowIfAttribute : PropertyAttribute
{
    public readonly string variable;
    public readonly object value;

    public ShowIfAttribute(string variable, object value)
    {
        this.variable = variable;
        this.value = value;
    }
}
