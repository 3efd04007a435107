/*
 * Implements the tournament controller interface with no behavior. Every method returns at once,
 * queries give null or 0, and no callback passed in is ever invoked.
 */
using System;
using System.Collections.Generic;
using M3Tournaments;

public class IdleM3TournamentController : IMatch3TournamentController
{
    /// <summary>
    /// The callback is never called, so a caller waiting on it gets no response.
    /// </summary>
    public void FinishTournament(string id, Action<GameServerResponseStatus, M3TournamentDTO> callback, bool receiveReward = true)
    {
    }

    public void GetLeaderboardData(Action<bool, List<M3TournamentLeaderboard>> callback)
    {
    }

    /// <summary>
    /// Returns null for every type, the same result as having no tournament of that type.
    /// </summary>
    public M3Tournament GetTournamentByType(M3TournamentType type)
    {
        return null;
    }

    public void OnGameReset()
    {
    }

    public void OnGameStart()
    {
    }

    public void OnGameEvent(GameEventArgs args)
    {
    }

    public void PostPendingScore(Action callback = null)
    {
    }

    public void PostScore(int score, Action callback = null)
    {
    }

    public void TakeTournamentRewards()
    {
    }

    public void UpdateTournaments(List<M3TournamentDTO> list)
    {
    }

    public void GetTournaments()
    {
    }

    /// <summary>
    /// Returns 0 as the score for every tournament type.
    /// </summary>
    public int GetActualScoreByType(M3TournamentType type)
    {
        return 0;
    }

    public TournamentScoreData GetTournamnetScoreData()
    {
        return null;
    }

    public void OnConnected()
    {
    }

    public M3Tournament GetFirstEndingTournament(bool checkForIcon)
    {
        return null;
    }
}
