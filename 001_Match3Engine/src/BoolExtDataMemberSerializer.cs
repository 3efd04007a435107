/*
 * Serializer for a bool member that writes it only when true; a false value leaves out both the
 * member name and the value.
 */
using System;
using GameDevWare.Serialization;

public class BoolExtDataMemberSerializer<T> : DataMemberSerializer<T>
{
    /// <summary>
    /// The base getter is null because WriteValue here uses the typed bool getter instead.
    /// </summary>
    public BoolExtDataMemberSerializer(Func<T, bool> getter, Action<T, object> setter) : base(null, setter, typeof(bool))
    {
        _boolGetter = getter;
    }
    
    protected override void WriteValue(T obj, IJsonWriter writer)
    {
        var value = _boolGetter(obj);
        writer.WriteBoolean(value);
    }
    
    public override bool IgnoreSerialization(T obj)
    {
        return !_boolGetter(obj);
    }
    
    private Func<T, bool> _boolGetter;
}
