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

/// <summary>
/// this attribute says what classes are inherited from expanding class
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class SubClassAttribute : Attribute
{
    public readonly Type subClassType;

    public SubClassAttribute(Type pSubClassType)
    {
        subClassType = pSubClassType;
    }
}
/// <summary>
/// this attribute says that index of field of the array and bits where is stored value
/// </summary>
public class SerializeArrayIndexAttribute : Attribute
{
    public readonly int index;

    public SerializeArrayIndexAttribute(int pIndex)
    {
        index = pIndex;
    }
}
/// <summary>
/// this attribute says bits of int value in which stored particular field
/// </summary>
public class SerializeMaskAttribute : Attribute
{
    public readonly int mask;
    public readonly byte shift;

    public SerializeMaskAttribute(int pMask, byte pShift = 0)
    {
        mask = pMask;
        shift = pShift;
    }

    public const int MASK_4_BIT = (1 << 4) - 1;
    public const int MASK_8_BIT = (1 << 8) - 1;
    public const int MASK_12_BIT = (1 << 12) - 1;
    public const int MASK_16_BIT = (1 << 16) - 1;

}
