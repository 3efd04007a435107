/*
 * The panel of a tournament's points over a match-3 level: a collected chip's points fly to it, as a
 * copy of the chip's collect element set where the chip was, and are added when they land.
 */
using UnityEngine;

public class TournamentPointsInMatch3DialogPart : BasePointsInMatch3DialogPart
{
	public void PlayTournamentChipAnim(int points, GameObject collectItem, Vector3 startPosition, FlyingElementAnimType flyingElementAnimType)
	{
		collectItem.transform.position = startPosition;
		PlayChipAnim(collectItem, points);
	}
}
