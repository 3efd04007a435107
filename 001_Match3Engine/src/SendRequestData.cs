/*
 * Request body listing recipients, with gift type, amount and requests flag.
 */
using UnityEngine;
using System;

[Serializable]
public class SendRequestData : JSONUtilityData
{
	public string[] to;

	// Gifts
	public int typeId;
	public int amount;

	// Request
	public bool requests;
}
