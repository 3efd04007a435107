/*
 * The base of the teams controller, a settings asset that GameController hosts. Init asks the game
 * server for the player's team once the player has a session (before the login has answered, the
 * teams button asks again while the state is undefined) and reads an invite link. The player's team (CurrentTeam) and its
 * state come from each answer: Undefined until the server has answered, NoTeam or InTeam after.
 * A team that is gone from an answer while the player had one means the player was removed from it.
 * Creating a team costs createTeamPrice coins, paid once the server has made it; joining an open
 * team fetches the player's team when the server has let the player in; a request to join a team
 * waits for its leader. OnMyTeamReady follows every answer for the player's team.
 */
using System;
using System.Collections.Generic;
using Teams.Network;
using UnityEngine;

namespace Teams
{
    public class TeamsController : ScriptableObject
    {
        [Serializable]
        public class Price
        {
            public int value;
        }

        /// <summary>
        /// The match-3 level from which the teams button opens the teams windows.
        /// </summary>
        public int DefaultMinLevel;

        public int MaxTeamMembers = 30;

        public SpriteArraySO BadgeBackgrounds;

        public SpriteArraySO BadgeIcons;

        public Price createTeamPrice = new Price();

        [NonSerialized]
        protected MyTeamItem currentTeam;

        [NonSerialized]
        private MyTeamState _myTeamState;

        public event Action OnCreateTeam;

        public event Action OnLeaveTeam;

        public event Action<MyTeamItem> OnMyTeamReady;

        public event Action OnYouWasKicked;

        public event Action OnFailedRecieveTeam;

        public TeamsGameServerInterface Server { get; private set; }

        public MyTeamItem CurrentTeam
        {
            get { return currentTeam; }
        }

        public MyTeamState MyTeamState
        {
            get { return _myTeamState; }
        }

        /// <summary>
        /// The player's account id on the game server.
        /// </summary>
        public string ServerId
        {
            get { return GameServer.Instance.Account.UserId; }
        }

        public virtual void Init()
        {
            Server = new TeamsGameServerInterface(GameServerAPI.Instance);
            currentTeam = null;
            _myTeamState = MyTeamState.Undefined;
            if (GameServer.Instance.Account.IsAuthorized(GameServerAuthType.Session))
            {
                CheckForMyTeam();
            }
            TryConnectByDeepLink();
        }

        public virtual void TryConnectByDeepLink()
        {
        }

        public void CheckForMyTeam()
        {
            Server.GetMyTeam(OnGetMyTeam);
        }

        public void RefreshMyTeam(Action callback)
        {
            Server.GetMyTeam(response =>
            {
                OnGetMyTeam(response);
                EventHelper.SafeCall(callback);
            });
        }

        /// <summary>
        /// Asks the server again while the player's team is not known.
        /// </summary>
        public void GetMyTeamStateUndefined()
        {
            CheckForMyTeam();
        }

        /// <summary>
        /// Asks the server to make the team; nothing is sent when the player cannot pay for it.
        /// </summary>
        public virtual void CreateTeam(string name, string description, int badgeId, TeamType teamType, int minLevel)
        {
            if (GameController.Instance.GetCoins() < createTeamPrice.value)
            {
                return;
            }

            var data = new CreateTeamData
            {
                teamName = name,
                description = description,
                avatarId = badgeId,
                teamType = (int)teamType,
                minMatch3Level = minLevel
            };
            Server.CreateTeam(data, OnTeamCreated);
        }

        protected virtual void OnTeamCreated(GameServerResponse<TeamResponse> response)
        {
            if (response.status == GameServerResponseStatus.Ok)
            {
                Server.GetMyTeam(OnGetMyTeamAfterCreate);
            }
        }

        protected virtual void OnGetMyTeamAfterCreate(GameServerResponse<MyTeamResponse> response)
        {
            OnGetMyTeam(response);
            if (currentTeam != null)
            {
                GameController.Instance.TrySpendCoins(createTeamPrice.value);
                EventHelper.SafeCall(OnCreateTeam);
            }
        }

        public void JoinTeam(int teamId)
        {
            Server.JoinTeam(teamId, response =>
            {
                if (response.status == GameServerResponseStatus.Ok && response.responseData != null && response.responseData.data)
                {
                    Server.GetMyTeam(OnGetMyTeamAfterJoin);
                }
            });
        }

        public void RequestTeam(int teamId)
        {
            Server.RequestTeam(teamId, response => { });
        }

        protected virtual void OnGetMyTeamAfterJoin(GameServerResponse<MyTeamResponse> response)
        {
            OnGetMyTeam(response);
        }

        protected virtual void OnGetMyTeam(GameServerResponse<MyTeamResponse> response)
        {
            if (response.status != GameServerResponseStatus.Ok || response.responseData == null)
            {
                if (currentTeam == null)
                {
                    _myTeamState = MyTeamState.Undefined;
                }
                EventHelper.SafeCall(OnFailedRecieveTeam);
                return;
            }

            MyTeamResponse data = response.responseData.data;
            bool hadTeam = currentTeam != null;
            if (data == null || data.teamId <= 0)
            {
                currentTeam = null;
                _myTeamState = MyTeamState.NoTeam;
                if (hadTeam)
                {
                    EventHelper.SafeCall(OnYouWasKicked);
                    EventHelper.SafeCall(OnLeaveTeam);
                }
            }
            else
            {
                currentTeam = ToMyTeamItem(data);
                _myTeamState = MyTeamState.InTeam;
            }

            EventHelper.SafeCall(OnMyTeamReady, currentTeam);
        }

        private static MyTeamItem ToMyTeamItem(MyTeamResponse data)
        {
            var team = new MyTeamItem
            {
                Id = data.teamId,
                Name = data.teamName,
                Description = data.description,
                MinLevel = data.minMatch3Level,
                Badge = data.avatarId,
                Type = data.teamType == 0 ? TeamType.Open : TeamType.Request,
                TeamCreaterId = data.teamCreatorId,
                Language = data.teamLanguage,
                MembersCount = data.membersCount,
                Rating = data.teamPower,
                Coins = data.teamCoins
            };
            if (data.teamMembers != null)
            {
                foreach (TeamMemberData member in data.teamMembers)
                {
                    team.MemberItems.Add(new TeamMemberItem
                    {
                        Id = member.id,
                        Name = member.name,
                        Level = member.level,
                        TeamJoinDate = member.teamJoinDate,
                        TeamCoins = member.teamCoins
                    });
                }
            }
            return team;
        }
    }
}
