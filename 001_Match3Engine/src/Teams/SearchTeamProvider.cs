/*
 * The team search by name: each text searched is kept for the cache time, so searching the same
 * text again soon gives the teams found before without asking the server.
 */
using System;
using System.Collections.Generic;
using Teams.Network;
using UnityEngine;

namespace Teams
{
    public class SearchTeamProvider
    {
        private readonly TeamsController _controller;
        private readonly float _cacheTime;
        private readonly Dictionary<string, KeyValuePair<float, List<TeamItem>>> _found = new Dictionary<string, KeyValuePair<float, List<TeamItem>>>();

        public SearchTeamProvider(TeamsController controller, float cacheTime)
        {
            _controller = controller;
            _cacheTime = cacheTime;
        }

        public void Search(string teamName, Action<List<TeamItem>> callback)
        {
            KeyValuePair<float, List<TeamItem>> cached;
            if (_found.TryGetValue(teamName, out cached) && Time.realtimeSinceStartup - cached.Key < _cacheTime)
            {
                callback(cached.Value);
                return;
            }

            _controller.Server.FindTeam(new FindTeamData { teamName = teamName }, found =>
            {
                if (found == null)
                {
                    callback(null);
                    return;
                }
                List<TeamItem> teams = CacheDataFindRequest.ToTeamItems(found);
                _found[teamName] = new KeyValuePair<float, List<TeamItem>>(Time.realtimeSinceStartup, teams);
                callback(teams);
            });
        }
    }
}
