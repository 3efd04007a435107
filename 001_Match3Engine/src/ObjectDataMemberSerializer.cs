/*
 * Serializer for reference-typed members whose runtime type is supplied.
 */
using System;

public class ObjectDataMemberSerializer<T> : DataMemberSerializer<T> where T : class
{
	public ObjectDataMemberSerializer(Func<T, object> getter, Action<T, object> setter, Type type)
		: base(getter, setter, type)
	{
	}

	public override bool IgnoreSerialization(T obj)
	{
		// Ignorable only when the getter returns null.
		return _getter(obj) == null;
	}
}
