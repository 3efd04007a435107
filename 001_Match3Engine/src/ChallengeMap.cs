/*
 * One entry of a daily challenge's map (DailyChallengeSO.map), kept with its settings: where its
 * level's circle and the track leading to it stand on the challenge's map (anchored positions).
 */
using System;
using UnityEngine;

[Serializable]
public class ChallengeMap
{
	public Vector2 circlePos;

	public Vector2 trackPos;
}
