/*
 * A serialized condition that reports whether it holds; the attribute routes its serialization
 * through ClassActivatorPseudonymSerializer.
 */
using GameDevWare.Serialization;

[TypeSerializerAttribute(typeof(ClassActivatorPseudonymSerializer))]
public interface IConditionDto
{
    bool IsAvailable();
}
