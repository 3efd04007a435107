using UnityEngine;
using System;

[Serializable]
public class ListRequestData : JSONUtilityData
{
	/// <summary>
	/// When true the server lists requests, and when false it lists gifts.
	/// </summary>
	public bool requests; // true что requests
}
