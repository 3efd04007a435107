/*
 * A PropertyAttribute that carries a single Type for whatever drawer reads it.
 */
using UnityEngine;
using System;
public class ValidateAttribute : PropertyAttribute {
	public Type ValidType;
	public ValidateAttribute (Type type)
	{
		this.ValidType = type;
	}
}
