/*
 * Serializes a long data member as a JSON number, read through the getter delegate.
 */
using System;
using GameDevWare.Serialization;

public class LongDataMemberSerializer<T> : DataMemberSerializer<T>
{
	public LongDataMemberSerializer(Func<T, object> getter, Action<T, object> setter)
		: base(getter, setter, typeof(long))
	{
	}

	protected override void WriteValue(T obj, IJsonWriter writer)
	{
		writer.WriteNumber((long)_getter(obj));
	}

	public override bool IgnoreSerialization(T obj)
	{
		// Only 0 is ignorable; any other value, negatives included, is written.
		return (long)_getter(obj) == 0;
	}
}
