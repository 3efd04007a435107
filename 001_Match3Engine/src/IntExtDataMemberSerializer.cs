/*
 * Serializer for an int member that writes it as a JSON number and omits it when zero; reading
 * goes through the base as int.
 */
using System;
using GameDevWare.Serialization;

public class IntExtDataMemberSerializer<T> : DataMemberSerializer<T>
{
    public IntExtDataMemberSerializer(Func<T, int> getter, Action<T, object> setter) : base(null, setter, typeof(int))
    {
        _intGetter = getter;
    }
    
    protected override void WriteValue(T obj, IJsonWriter writer)
    {
        var value = _intGetter(obj);
        writer.WriteNumber(value);
    }
    
    public override bool IgnoreSerialization(T obj)
    {
        return _intGetter(obj) == 0;
    }

    private Func<T, int> _intGetter;
}
