/*
 * Unity asset listing event entries with an update delay, and looking entries up by id.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu (menuName = "SpecialEvent/SpecialEventSettings")]
public class SpecialEventSettings : ScriptableObject
{
	public List<EventItem> items;
	public float updateEventsDelay;

	public EventItem GetItem(string id)
	{
		// Returns the first match by id, or null if none matches.
		EventItem item = this.items.Find(x => x.id == id);
		return item;
	}

	public bool TryGetItem(string id, out EventItem item)
	{
		item = GetItem(id);

		if (item == null)
		{
			return false;
		}

		return true;
	}
}
