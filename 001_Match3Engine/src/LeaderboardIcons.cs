/*
 * Serializable pairing of a tournament type with its leaderboard sprites.
 */
using UnityEngine;
using M3Tournaments;
using System;

[Serializable]
public class LeaderboardIcons
{
    public M3TournamentType type;
    public Sprite[] sprites;
}
