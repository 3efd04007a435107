/*
 * Attribute that carries a member name given at construction.
 */
using System;

public class BoolExtDataMemberAttribute : Attribute
{
    public readonly string name;

    public BoolExtDataMemberAttribute(string pName)
    {
        name = pName;
    }
}
