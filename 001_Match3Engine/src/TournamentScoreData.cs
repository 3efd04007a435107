/*
 * Groups the day, week and month intermediate tournament results with the score just received and
 * the depositor status.
 */
using UnityEngine;
using M3Tournaments;

public class TournamentScoreData
{
    public TournamentIntermediateResultData DayIntermediateRD;

    public TournamentIntermediateResultData WeekIntermediateRD;

    public TournamentIntermediateResultData MonthIntermediateRD;

    public int scoreReceived;

    public bool isDepositor;
}
