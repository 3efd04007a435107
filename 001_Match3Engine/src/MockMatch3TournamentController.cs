/*
 * Stands in for the tournament server controller with fixed sample data. GetTournamentData and
 * GetLeaderboardData answer at once through their callbacks with hard-coded day, week and month
 * entries. UpdateTournaments builds its tournaments from the server clock instead of the list it
 * is given. The only state is the per-type tournament map, which UpdateTournaments fills and
 * GetTournamentByType reads, so lookups return null until UpdateTournaments has run at least once.
 * The remaining interface members do nothing or return zero or null.
 */
using System;
using System.Collections.Generic;
using M3Tournaments;
using UnityEngine;

public class MockMatch3TournamentController : IMatch3TournamentController, IGameUnit
{
    /// <summary>
    /// Holds one M3Tournament per tournament type. An entry is created the first time its type is
    /// seen and is then kept and updated in place, so callers holding a returned tournament see
    /// later updates.
    /// </summary>
    private Dictionary<M3TournamentType, M3Tournament> _dict = new Dictionary<M3TournamentType, M3Tournament>();


    public void GetTournamentData(Action<M3TournamentRD> callback)
    {
        // The callback runs synchronously before this method returns. The end times are fixed
        // numbers, not relative to the server clock as in UpdateTournaments.
        M3TournamentRD item = new M3TournamentRD();

        item.m3TournamentsData = new List<M3TournamentDTO>(3)
      {
        new M3TournamentDTO { m3TourId = "d1", m3TourType = M3TournamentType.Day, endTime = 12121},
        new M3TournamentDTO { m3TourId = "w1", m3TourType = M3TournamentType.Week, endTime = 33242},
        new M3TournamentDTO { m3TourId = "m1", m3TourType = M3TournamentType.Month, endTime = 62121},
      };
        callback(item);

    }

    public void GetLeaderboardData(Action<bool, List<M3TournamentLeaderboard>> callback)
    {


        List<M3TournamentLeaderboard> data = new List<M3TournamentLeaderboard>();

        // The mine flag marks the local player's row: rank 1 on the day board, rank 10 on the week
        // board and rank 1 on the month board, so views can be checked with the player at the top
        // and at the bottom.
        data.Add(new M3TournamentLeaderboard
        {
            id = "fake_day",
            type = M3TournamentType.Day,
            list = new List<M3TournamentLeaderboardDTO>(3)
          {
              new M3TournamentLeaderboardDTO{ id= "1", name="pl1", rank=1, score=25000,  mine = true},
                new M3TournamentLeaderboardDTO{ id= "2", name="pl2", rank=2, score=15000},
                new M3TournamentLeaderboardDTO{ id= "3", name="pl3", rank=3, score=5000},
                new M3TournamentLeaderboardDTO{ id= "4", name="pl4", rank=4, score=5000},
                new M3TournamentLeaderboardDTO{ id= "5", name="pl5", rank=5, score=5000},
                new M3TournamentLeaderboardDTO{ id= "6", name="pl6", rank=6, score=5000},
                new M3TournamentLeaderboardDTO{ id= "7", name="pl7", rank=7, score=5000},
                new M3TournamentLeaderboardDTO{ id= "8", name="pl8", rank=8, score=5000},
                new M3TournamentLeaderboardDTO{ id= "9", name="pl9", rank=9, score=5000},
                new M3TournamentLeaderboardDTO{ id= "10", name="pl10", rank=10, score=5000},
          },
            totalCount = 10
        });

        data.Add(new M3TournamentLeaderboard
        {
            type = M3TournamentType.Week,
            list = new List<M3TournamentLeaderboardDTO>(3)
          {
             new M3TournamentLeaderboardDTO{ id= "1", name="pl1", rank=1, score=25000},
                new M3TournamentLeaderboardDTO{ id= "2", name="pl2", rank=2, score=15000},
                new M3TournamentLeaderboardDTO{ id= "3", name="pl3", rank=3, score=5000},
                new M3TournamentLeaderboardDTO{ id= "4", name="pl4", rank=4, score=5000},
                new M3TournamentLeaderboardDTO{ id= "5", name="pl5", rank=5, score=5000},
                new M3TournamentLeaderboardDTO{ id= "6", name="pl6", rank=6, score=5000},
                new M3TournamentLeaderboardDTO{ id= "7", name="pl7", rank=7, score=5000},
                new M3TournamentLeaderboardDTO{ id= "8", name="pl8", rank=8, score=5000},
                new M3TournamentLeaderboardDTO{ id= "9", name="pl9", rank=9, score=5000},
                new M3TournamentLeaderboardDTO{ id= "10", name="pl10", rank=10, score=5000, mine = true},
          },
            totalCount = 10

        });

        data.Add(new M3TournamentLeaderboard
        {
            type = M3TournamentType.Month,
            list = new List<M3TournamentLeaderboardDTO>(3)
          {
                 new M3TournamentLeaderboardDTO{ id= "1", name="pl1", rank=1, score=250, mine = true},
                new M3TournamentLeaderboardDTO{ id= "2", name="pl2", rank=2, score=150},
                new M3TournamentLeaderboardDTO{ id= "3", name="pl3", rank=3, score=50},

          }
        });

        // Always reports success; this implementation produces no failure path.
        callback(true, data);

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

    public void OnGameReset()
    {
       
    }

    public void OnGameStart()
    {

    }

    public void OnLevelChanged(string levelName)
    {
       
    }

    public void OnGameEvent(GameEventArgs args)
    {
       
    }

    public void UpdateTournaments(List<M3TournamentDTO> list)
    {
        // ignoring list from server, fill with fake data

        list = new List<M3TournamentDTO>();
        // End times are offsets of 1000, 2000 and 3000 added to the current server time value.
        // Each call therefore pushes the tournaments ahead again and keeps them ending day first,
        // then week, then month.
        list.Add(new M3TournamentDTO { m3TourId = "d1", endTime = GameServer.Instance.GetServerTime().value + 1000, m3TourType =  M3TournamentType.Day});
        list.Add(new M3TournamentDTO { m3TourId = "w1", endTime = GameServer.Instance.GetServerTime().value + 2000, m3TourType = M3TournamentType.Week });
        list.Add(new M3TournamentDTO { m3TourId = "m1", endTime = GameServer.Instance.GetServerTime().value + 3000, m3TourType = M3TournamentType.Month });


        // Creating a missing entry before updating keeps the indexer from throwing for an unseen
        // type; existing tournaments are reused rather than replaced.
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (!_dict.ContainsKey(item.m3TourType))
            {
                _dict.Add(item.m3TourType, new M3Tournament(item.m3TourType));
            }

            _dict[item.m3TourType].UpdateState(item);
        }
       
    }

   public M3Tournament GetTournamentByType(M3TournamentType type)
    {
        // Returns null for a type that UpdateTournaments has not added yet, which
        // UIM3TournamentPanel treats as having no position to show.
        return _dict.ContainsKey(type) ? _dict[type] : null;
    }

    public void GetTournaments()
    {
        
    }

    public void FinishTournament(string id, Action<GameServerResponseStatus, M3TournamentDTO> callback, bool receiveReward = true)
    {
        
    }

    public void OnTournamentAction()
    {
        
    }

    public int GetActualScoreByType(M3TournamentType type)
    {
        
        // Always zero here, so the level-end panel starts every tournament total from zero.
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
