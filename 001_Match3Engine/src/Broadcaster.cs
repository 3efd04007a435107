/*
 * Serializable entry that pairs a ScriptableObject asset with weight and priority values and
 * exposes that asset as an IAdsBroadcaster.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

#region LinkAssociation
[Serializable]
public struct Broadcaster
{
	[Validate(typeof(IAdsBroadcaster))] public ScriptableObject so;
	public int weight;
	public int priority;
	/// <summary>
	/// Because this uses an "as" cast, it yields null when the assigned asset does not implement
	/// IAdsBroadcaster.
	/// </summary>
	public IAdsBroadcaster ThisBroadcaster => so as IAdsBroadcaster;
}

#endregion
