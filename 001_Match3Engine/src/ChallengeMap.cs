/*
 * One entry of a daily challenge's map (DailyChallengeSO.map), kept with its settings.
 */
using System;

[Serializable]
public class ChallengeMap
{
}
