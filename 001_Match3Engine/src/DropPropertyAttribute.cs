/*
 * Inspector tag on a vector field: which transform value (world or local position, rotation,
 * scale) of an object dropped on the field fills it.
 */
using UnityEngine;

public class DropPropertyAttribute : PropertyAttribute
{
	public enum Type
	{
		Position,
		Rotation,
		LocalPosition,
		LocalRotation,
		LocalScale
	}

	public Type type;

	public DropPropertyAttribute(Type type)
	{
		this.type = type;
	}
}
