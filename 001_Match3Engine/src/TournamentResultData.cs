/*
 * Final tournament outcome: the same fields as the intermediate result, plus the player's level
 * and depositor status.
 */
using UnityEngine;
using M3Tournaments;

public class TournamentResultData
{
    public int level;

    public M3TournamentType type;

    public string groupId;

    public int score;

    public int rank;

    public bool isWinner;

    public RewardsList rewardsList;

    public bool isDepositor;
}
