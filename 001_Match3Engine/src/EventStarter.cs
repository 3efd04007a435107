/*
 * A special event launched by its starter part (StarterPart: whether it may be launched now and for
 * how many seconds a launch runs); launchTime is the time (seconds) of its last launch.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SpecialEvent/EventStarter")]
public class EventStarter : SpecialEventItem
{
	public int launchTime;

	public StarterPart StarterPart
	{
		get { return GetPart<StarterPart>(); }
	}
}
