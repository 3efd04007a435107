/*
 * Serializable pair of a parameter name and its float value.
 */
using System;

[Serializable]
public struct SetParam
{
    public string _nameParam;
    public float _valueParam;
}
