/*
 * Serializes a float data member as a JSON number, read through the getter delegate.
 */
using System;
using GameDevWare.Serialization;

public class FloatDataMemberSerializer<T> : DataMemberSerializer<T>
{
	public FloatDataMemberSerializer(Func<T, object> getter, Action<T, object> setter)
		: base(getter, setter, typeof(float))
	{
	}

	protected override void WriteValue(T obj, IJsonWriter writer)
	{
		writer.WriteNumber((float)_getter(obj));
	}

	public override bool IgnoreSerialization(T obj)
	{
		// The comparison is exact: 0.0001f is kept, while -0f equals 0f and is ignored.
		return (float)_getter(obj) == 0f;
	}
}
