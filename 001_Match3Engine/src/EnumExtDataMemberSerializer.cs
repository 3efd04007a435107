/*
 * Writes an enum as its int value and omits it when zero; reads it back as the given type, or int
 * when none is given.
 */
using System;

public class EnumExtDataMemberSerializer<T> : IntExtDataMemberSerializer<T>
{
    public EnumExtDataMemberSerializer(Func<T, int> getter, Action<T, object> setter, Type deserializeType = null) : base(getter, setter)
    {
        _deserializeType = deserializeType ?? typeof(int);
    }
}
