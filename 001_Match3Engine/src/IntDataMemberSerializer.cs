/*
 * Serializes an int data member as a JSON number, read through the getter delegate.
 */
using System;
using GameDevWare.Serialization;

public class IntDataMemberSerializer<T> : DataMemberSerializer<T>
{
	public IntDataMemberSerializer(Func<T, object> getter, Action<T, object> setter)
		: base(getter, setter, typeof(int))
	{
	}

	protected override void WriteValue(T obj, IJsonWriter writer)
	{
		writer.WriteNumber((int)_getter(obj));
	}

	public override bool IgnoreSerialization(T obj)
	{
		// Only 0 is ignorable; any other value, negatives included, is written.
		return (int)_getter(obj) == 0;
	}
}
