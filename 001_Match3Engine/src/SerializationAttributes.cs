using System;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ClassPseudonymAttribute : Attribute
{
    public readonly string name;

    public ClassPseudonymAttribute(string pName)
    {
        name = pName;
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class ClassIdentificatorAttribute : Attribute
{
    public readonly int id;

    public ClassIdentificatorAttribute(int pid)
    {
        id = pid;
    }
}
