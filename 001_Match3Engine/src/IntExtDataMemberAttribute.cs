/*
 * Attribute that carries a member name given at construction.
 */
using System;

public class IntExtDataMemberAttribute : Attribute
{
    public readonly string name;

    public IntExtDataMemberAttribute(string pName)
    {
        name = pName;
    }
}
