/*
 * Serializes a bool data member as a JSON boolean, taking the value from the getter delegate
 * passed to the constructor.
 */
using System;
using GameDevWare.Serialization;

public class BoolDataMemberSerializer<T> : DataMemberSerializer<T>
{
	public BoolDataMemberSerializer(Func<T, object> getter, Action<T, object> setter)
		: base(getter, setter, typeof(bool))
	{
	}

	protected override void WriteValue(T obj, IJsonWriter writer)
	{
		writer.WriteBoolean((bool)_getter(obj));
	}

	/// <summary>
	/// Returns true for false, so only a true value is treated as worth writing.
	/// </summary>
	public override bool IgnoreSerialization(T obj)
	{
		return !(bool)_getter(obj);
	}
}
