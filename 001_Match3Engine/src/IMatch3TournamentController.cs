/*
 * Game-unit contract for match-3 tournaments: it refreshes tournaments from DTOs, fetches
 * leaderboards, posts current and pending scores, finishes tournaments and hands out rewards,
 * mostly through optional completion callbacks.
 */
using M3Tournaments;
using System;
using System.Collections.Generic;

public interface IMatch3TournamentController : IGameUnit
{
    void UpdateTournaments(List<M3TournamentDTO> list);
    void GetLeaderboardData(Action<bool, List<M3TournamentLeaderboard>> callback);
    void PostPendingScore(Action callback = null);
    M3Tournament GetTournamentByType(M3TournamentType type);
    void PostScore(int score, Action callback = null);
    void TakeTournamentRewards();
    void GetTournaments();
    /// <summary>
    /// receiveReward defaults to true, and the callback gets the server status together with the
    /// resulting tournament DTO.
    /// </summary>
    void FinishTournament(string id, Action<GameServerResponseStatus, M3TournamentDTO> callback, bool receiveReward = true);
    int GetActualScoreByType(M3TournamentType type);
    TournamentScoreData GetTournamnetScoreData();
    void OnConnected();
    M3Tournament GetFirstEndingTournament(bool checkForIcon);
}
