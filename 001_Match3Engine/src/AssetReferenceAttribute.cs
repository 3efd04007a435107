/*
 * Property attribute that can tag a field with an expected Type. The parameterless constructor
 * leaves type null.
 */
using UnityEngine;
using System;

public class AssetReferenceAttribute : PropertyAttribute 
{
    public Type type;
    public bool m_warning;

    public AssetReferenceAttribute()
    {
    }

    public AssetReferenceAttribute(Type type)
    {
        this.type = type;
    }
}
