/*
 * The data of an offer that activates an event's modificator: the event that holds it (eventId), for
 * how many seconds (modDuration) and with what value (modValue).
 */
using System;

[Serializable]
public class ModificatorDTO
{
	public string eventId;

	public int modDuration;

	public int modValue;
}
