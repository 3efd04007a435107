using UnityEngine;
using System;

[Serializable]
public class AcceptRequestData : JSONUtilityData
{
	/// <summary>
	/// Each entry names a sender whose gift or request is being accepted.
	/// </summary>
	public string[] from;

	// Gifts
	public int typeId;
	public string message;

	// Requests
	public bool requests; // true что requests
}
