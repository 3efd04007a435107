/*
 * Fetches the leaderboard of the finished tournament whose key is kept in saved progress, and
 * hands the result to the callback.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using M3Tournaments;
using System;
using UnityEngine;

[Serializable]
[NodeGroup("Tournament")]
public class TournamentFinishedLeaderBoardPart : TournamentPart
{
    public override void GetLeaderBoard(Action<M3TournamentLeaderboard> callback)
    {
        var leaderBoardId = StorageController.Instance.Progress.FinishedLeaderBoardKey;
        if (!string.IsNullOrEmpty(leaderBoardId))
        {
            GameServer.Instance.M3Tournament.GetLeaderboardData(new M3TournamentLeaderboardByKeyRD { key = leaderBoardId }, callback);
        }
        else
        {
            // With no stored key the callback still runs, receiving null.
            callback(null);
        }
    }
}
