/*
 * An inspector event that receives a preset child object, plus a flag that deactivates that child
 * instead.
 */
using UnityEngine.Events;
using UnityEngine;
using System;

namespace UIPresets
{
	[Serializable]
	public class GameObjectAction : UnityEvent<GameObject> { }

	[Serializable]
	public class GameObjectBinder
	{
		[SerializeField] public GameObjectAction action;

		[SerializeField] public bool hide;
	}
}
