/*
 * Serializes a string data member as a JSON string, read through the getter delegate.
 */
using System;
using GameDevWare.Serialization;

public class StringDataMemberSerializer<T> : DataMemberSerializer<T>
{
	public StringDataMemberSerializer(Func<T, object> getter, Action<T, object> setter)
		: base(getter, setter, typeof(string))
	{
	}

	protected override void WriteValue(T obj, IJsonWriter writer)
	{
		writer.WriteString((string)_getter(obj));
	}

	public override bool IgnoreSerialization(T obj)
	{
		// Null and "" are both ignorable, so an empty string is treated like a missing one.
		return string.IsNullOrEmpty((string)_getter(obj));
	}
}
