/*
 * A cached team list from one search request (the top teams, or the teams the server recommends):
 * Get hands on the teams last found while they are younger than the cache time and not marked
 * dirty; otherwise it asks the server again. A failed search keeps the old list.
 */
using System;
using System.Collections.Generic;
using Teams.Network;
using UnityEngine;

namespace Teams
{
    public class CacheDataFindRequest
    {
        private readonly TeamsController _controller;
        private readonly string _requestName;
        private readonly float _cacheTime;
        private List<TeamItem> _teams;
        private float _requestTime;
        private bool _isDirty = true;

        public CacheDataFindRequest(TeamsController controller, string requestName, float cacheTime)
        {
            _controller = controller;
            _requestName = requestName;
            _cacheTime = cacheTime;
        }

        public void SetDirty(bool isDirty)
        {
            _isDirty = isDirty;
        }

        public void Get(Action<List<TeamItem>> callback)
        {
            if (!_isDirty && _teams != null && Time.realtimeSinceStartup - _requestTime < _cacheTime)
            {
                callback(_teams);
                return;
            }

            _controller.Server.FindTeam(new FindTeamData { teamName = _requestName }, found =>
            {
                if (found != null)
                {
                    _teams = ToTeamItems(found);
                    _requestTime = Time.realtimeSinceStartup;
                    _isDirty = false;
                }
                callback(_teams);
            });
        }

        public static List<TeamItem> ToTeamItems(TeamResponseData[] found)
        {
            var teams = new List<TeamItem>();
            foreach (TeamResponseData team in found)
            {
                teams.Add(new TeamItem
                {
                    Id = team.teamId,
                    Name = team.teamName,
                    Description = team.description,
                    MinLevel = team.minMatch3Level,
                    Badge = team.avatarId,
                    Type = team.teamType == 0 ? TeamType.Open : TeamType.Request,
                    TeamCreaterId = team.creatorID,
                    Language = team.teamLeague,
                    MembersCount = team.membersCount,
                    Rating = team.power,
                });
            }
            return teams;
        }
    }
}
