/*
 * The player's friends list (with each friend's team), kept for the cache time so the teams
 * windows do not ask the server each time they open.
 */
using System;
using Assets.Scripts.Network.DTOs;
using UnityEngine;

namespace Teams
{
    public class CacheDataFriendsRequest
    {
        private readonly TeamsController _controller;
        private readonly float _cacheTime;
        private ConnectFriendResponse _friends;
        private float _requestTime;

        public CacheDataFriendsRequest(TeamsController controller, float cacheTime)
        {
            _controller = controller;
            _cacheTime = cacheTime;
        }

        public void Get(Action<ConnectFriendResponse> callback)
        {
            if (_friends != null && Time.realtimeSinceStartup - _requestTime < _cacheTime)
            {
                callback(_friends);
                return;
            }

            GameController.Instance.Invite.ConnectFriends(friends =>
            {
                if (friends != null)
                {
                    _friends = friends;
                    _requestTime = Time.realtimeSinceStartup;
                }
                callback(friends);
            });
        }
    }
}
