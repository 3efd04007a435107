/*
 * Adds the game's own rules to the base team controller for joining, creating, donating and invite
 * links. Init builds four cached list providers and subscribes to create and leave events, which
 * mark the leader and available lists stale. Init must run before any provider property is read.
 * Join and request calls pass through a shared eligibility check and record the team in a
 * sent-request list, together with the trigger in effect at that moment. That list is pruned or
 * cleared when the server reports the player's team. Create and join results trigger a friends
 * list fetch, so the analytics events can report how many distinct teams friends belong to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Network.DTOs;
using Core;
using WSDK.Referrals;
using Teams.Network;
using UnityEngine;

namespace Teams
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Teams/TeamsController Extended")]
    public class TeamsControllerExtended : TeamsController
    {
        /// <summary>
        /// Records where a team popup was opened from; analytics reports any value other than None
        /// as "tourn".
        /// </summary>
        public enum AnalyticsPopupTriggerId
        {
            None,
            Tournament,
        }

        /// <summary>
        /// One row of the level table: the coin total a team must be strictly above to reach that
        /// level, as GetLevel reads it.
        /// </summary>
        [Serializable]
        public class TeamLevelRequirements
        {
            public int level;
            public int RequiredDonate;
        }

        /// <summary>
        /// Remembers which team the player asked to join and the trigger in effect at the time, so
        /// the join event can be labelled.
        /// </summary>
        private class SentRequestData
        {
            public int teamId;
            public AnalyticsPopupTriggerId triggerId;
        }

        [SerializeField]
        private AssetBundleScriptableObject _uiShopDataSO;
        /// <summary>
        /// Holds the result of _uiShopDataSO.GetSource(), filled on the first read of UIShopData.
        /// </summary>
        private UIShopData _uiShopData;

        [SerializeField]
        private AssetBundleScriptableObject _gardenPlantsDataSO;
        private MagicBoxController _magicBox;

        [Header("Donations Settings")]
        public int donationSize;

        /// <summary>
        /// GetLevel clamps to this upper bound whenever an entry's requirement is not met.
        /// </summary>
        public int maxLevel;
        /// <summary>
        /// GetLevel and TryGetNextLevelRequiredCoins walk this table from the start, so it is
        /// expected in ascending RequiredDonate order.
        /// </summary>
        public List<TeamLevelRequirements> LevelsRequirements;

        /// <summary>
        /// TryConnectByDeepLink fills this from its search callback once the linked team is found.
        /// HUDTeamsButton offers it once and then resets it to null.
        /// </summary>
        private TeamItem _invitedTeam;

        [NonSerialized]
        private CacheDataFindRequest _leaderTeamsProvider;

        [NonSerialized]
        private CacheDataFindRequest _availableTeamsProvider;

        [NonSerialized]
        private SearchTeamProvider _searchTeamsProvider;

        [NonSerialized]
        private CacheDataFriendsRequest _friendsProvider;

        /// <summary>
        /// The single-argument AddSentRequestId and CreateTeam both read this, so it must hold the
        /// right trigger before either is called.
        /// </summary>
        [NonSerialized]
        public AnalyticsPopupTriggerId teamOpenedTriggerId;

        /// <summary>
        /// A copy of teamOpenedTriggerId taken by CreateTeam and read when the create analytics
        /// event is sent.
        /// </summary>
        private AnalyticsPopupTriggerId _teamCreateTriggerId;

        /// <summary>
        /// The cache times and request names below are only read in Init, where they go to the
        /// provider constructors; changing them later does not affect providers already built.
        /// </summary>
        [SerializeField]
        private float _leadersCacheTime = 30;

        [SerializeField]
        private string _leadersRequestName = string.Empty;

        [SerializeField]
        private float _availableCacheTime = 30;

        [SerializeField]
        private string _availableRequestName = "*recommend*";

        [SerializeField]
        private float _searchCacheTime = 10;

        [SerializeField]
        private float _friendsCacheTime = 15;

        /// <summary>
        /// The lower bound of the GetLevel clamp.
        /// </summary>
        private readonly int _minLevel = 1;

        /// <summary>
        /// Holds at most one entry per team id, because AddSentRequestId skips ids already present.
        /// </summary>
        private List<SentRequestData> _sentRequestsData = new List<SentRequestData>();

        public float openDelay = 1;

        private readonly float _friendsCecheDelay = 30;

        /// <summary>
        /// Returns the player's TeamJoinDate in the current team. When there is no team, or the
        /// player is not among its members, it returns int.MaxValue, so a check of the form
        /// joinDate &lt; x fails in both cases.
        /// </summary>
        public int GetJoinedDate()
        {
            if (CurrentTeam == null)
            {
                return int.MaxValue;
            }

            // Matches members by comparing the string form of each member id with ServerId.
            var myMember = CurrentTeam.MemberItems.Find(m => m.Id.ToString() == ServerId);
            if (myMember == null)
            {
                return int.MaxValue;
            }

            return myMember.TeamJoinDate;
        }

        /// <summary>
        /// Loads shop data from the asset bundle object on first access. If the cast fails the
        /// field stays null, and the load is tried again on the next read.
        /// </summary>
        public UIShopData UIShopData
        {
            get
            {
                if (_uiShopData == null)
                {
                    _uiShopData = _uiShopDataSO.GetSource() as UIShopData;
                }

                return _uiShopData;
            }
        }

        public TeamItem InvitedTeam
        {
            get { return _invitedTeam; }
            set { _invitedTeam = value; }
        }

        public CacheDataFindRequest LeaderTeamsProvider { get => _leaderTeamsProvider; private set => _leaderTeamsProvider = value; }

        public CacheDataFindRequest AvailableTeamsProvider { get => _availableTeamsProvider; private set => _availableTeamsProvider = value; }

        public SearchTeamProvider SearchTeamsProvider { get => _searchTeamsProvider; private set => _searchTeamsProvider = value; }

        public CacheDataFriendsRequest FriendsProvider { get => _friendsProvider; private set => _friendsProvider = value; }

        public bool IsRequestSent(int teamId)
        {
            return _sentRequestsData.Any(t => t.teamId == teamId);
        }

        public void AddSentRequestId(int teamId)
        {
            AddSentRequestId(teamId, teamOpenedTriggerId);
        }

        /// <summary>
        /// Keeps the first trigger recorded for a team; a second call with the same id does
        /// nothing.
        /// </summary>
        public void AddSentRequestId(int teamId, AnalyticsPopupTriggerId triggerId)
        {
            if (!IsRequestSent(teamId))
            {
                _sentRequestsData.Add(new SentRequestData() { teamId = teamId, triggerId = triggerId });
            }
        }

        /// <summary>
        /// Walks the whole table without stopping. An entry whose RequiredDonate is strictly below
        /// coinsAmount sets the result to its level; any other entry clamps the current result into
        /// _minLevel..maxLevel. With requirements 0, 100, 500 for levels 1, 2, 3 and 150 coins, the
        /// result goes 1, 2, then stays 2 after the clamp. With exactly 100 coins it is 1, because
        /// the comparison is strict. An empty table returns 0.
        /// </summary>
        public int GetLevel(int coinsAmount)
        {
            var result = 0;
            for (int i = 0; i < LevelsRequirements.Count; i++)
            {
                if (LevelsRequirements[i].RequiredDonate < coinsAmount)
                {
                    result = LevelsRequirements[i].level;
                }
                else
                {
                    result = Mathf.Clamp(result, _minLevel, maxLevel);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true with the first requirement greater than coinsAmount. With requirements 0,
        /// 100, 500 and 150 coins it gives 500. With 600 coins no entry is greater, so it returns
        /// false and nextLevelCoins still holds the last requirement, 500. An empty table gives
        /// false with 0.
        /// </summary>
        public bool TryGetNextLevelRequiredCoins(int coinsAmount, out int nextLevelCoins)
        {
            bool found = false;
            nextLevelCoins = 0;
            for (int i = 0; i < LevelsRequirements.Count; i++)
            {
                nextLevelCoins = LevelsRequirements[i].RequiredDonate;
                if (LevelsRequirements[i].RequiredDonate > coinsAmount)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Reads the team id and perk from the current deep link and, for perk "0" only, asks the
        /// server for that team. The first match becomes InvitedTeam when the callback arrives, so
        /// InvitedTeam stays unchanged until then, and also after an empty search.
        /// </summary>
        public override void TryConnectByDeepLink()
        {
            var teamIdText = DeepLinkAPI.GetParamFromLink("tid", false);
            var teamPerk = DeepLinkAPI.GetParamFromLink("tp", false);

            //For teams we need to process only teams with 0 perk
            if (string.IsNullOrEmpty(teamIdText) || teamPerk != "0")
            {
                return;
            }

            try
            {
                // int.Parse throws on non-numeric or out-of-range text; the catch below logs the
                // error and the link is ignored.
                var teamId = int.Parse(teamIdText);
                if (teamId > 0)
                {
                    // The id is sent through the name field as "id:" followed by the number.
                    Server.FindTeam(new FindTeamData() { teamName = $"id:{teamId}" }, res =>
                    {
                        if (res != null && res.Length > 0)
                        {
                            var team = res[0];
                            // A teamType of 0 maps to Open and any other value to Request.
                            _invitedTeam = new TeamItem()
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
                            };
                        }
                    });
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Calls InitMagicBox whenever the field is still null on read.
        /// </summary>
        public MagicBoxController MagicBox
        {
            get
            {
                if (null == _magicBox)
                {
                    InitMagicBox();
                }

                return _magicBox;
            }
        }

        /// <summary>
        /// Runs the base initialisation first, then creates the providers, then subscribes to
        /// events and sets up and refreshes the HUD teams icon. The provider properties are only
        /// assigned here.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (null == _magicBox)
            {
                InitMagicBox();
            }

            LeaderTeamsProvider = new CacheDataFindRequest(this, _leadersRequestName, _leadersCacheTime);
            AvailableTeamsProvider = new CacheDataFindRequest(this, _availableRequestName, _availableCacheTime);
            SearchTeamsProvider = new SearchTeamProvider(this, _searchCacheTime);
            FriendsProvider = new CacheDataFriendsRequest(this, _friendsCacheTime);

            // Creating a team marks only the leader list stale; leaving a team marks both the
            // leader and available lists stale.
            OnCreateTeam += OnCreateTeamHandler;
            OnLeaveTeam += OnLeaveTeamHandler;

            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").InitTeamsIcon();
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").UpdateTeamsIcon();
        }

        private void OnCreateTeamHandler()
        {
            LeaderTeamsProvider.SetDirty(true);
        }

        private void OnLeaveTeamHandler()
        {
            LeaderTeamsProvider.SetDirty(true);
            AvailableTeamsProvider.SetDirty(true);
        }

        private void InitMagicBox()
        {
        }

        /// <summary>
        /// Sends the donation. On Ok, the player's team is checked and refreshed so the new coin
        /// total can be read. The callback receives the status on success and failure alike.
        /// </summary>
        public void DonateTeam(int coinsValue, Action<GameServerResponseStatus> callback = null)
        {
            Server.Donate(new DonateData() { donatedCoins = coinsValue }, response =>
            {
                if (response.status == GameServerResponseStatus.Ok)
                {
                    CheckForMyTeam();
                    RefreshMyTeam(null);
                }
                EventHelper.SafeCall(callback, response.status);
            });
        }

        /// <summary>
        /// The index is used as is, so it must lie within the sprite set.
        /// </summary>
        public Sprite GetBadgeBackSprite(int index)
        {
            return BadgeBackgrounds.array[index];
        }

        public Sprite GetBadgeIconSprite(int index)
        {
            return BadgeIcons.array[index];
        }

        /// <summary>
        /// Returns null when the player has no team; otherwise returns the sprite for the team's
        /// stored BadgeBack index.
        /// </summary>
        public Sprite GetCurrentBadgeBackSprite()
        {
            if (CurrentTeam == null)
            {
                return null;
            }

            return GetBadgeBackSprite(CurrentTeam.BadgeBack);
        }

        public Sprite GetCurrentBadgeIconSprite()
        {
            if (CurrentTeam == null)
            {
                return null;
            }

            return GetBadgeIconSprite(CurrentTeam.BadgeIcon);
        }

        /// <summary>
        /// Open teams are joined at once. Any other type sends a join request that the leader must
        /// approve.
        /// </summary>
        public bool JoinRequest(TeamItem team)
        {
            if (team.Type == TeamType.Open)
            {
                return JoinTeamWithCheck(team);
            }

            return RequestTeamWithCheck(team);
        }

        /// <summary>
        /// Checks member count first, then the player's match-3 level. The first failure opens a
        /// service dialog and returns false, so a full team never shows the low-level message.
        /// Example: with MaxTeamMembers 30, a team with 30 members fails even if the player meets
        /// MinLevel.
        /// </summary>
        private bool JoinRequestCheck(TeamItem team)
        {
            var memberRestriction = team.MembersCount < MaxTeamMembers;
            var levelRestriction = team.MinLevel <= StorageController.Instance.Progress.Match3Level;

            if (!memberRestriction)
            {
                TeamServiceDialogParams inputParams = new TeamServiceDialogParams
                {
                    textLocKey = "Teams.MaxMembers",
                    textSheetTitle = "Journal",
                    buttonLocKey = "Teams.Service.Close",
                    buttonSheetTitle = "Journal",
                    buttonColor = ButtonColor.RED
                };

                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TeamServiceDialog", null, inputParams);
                return false;
            }

            if (!levelRestriction)
            {
                TeamServiceDialogParams inputParams = new TeamServiceDialogParams
                {
                    textLocKey = "Teams.Conditions.LowLevel",
                    textSheetTitle = "Journal",
                    buttonLocKey = "Teams.Service.Close",
                    buttonSheetTitle = "Journal",
                    buttonColor = ButtonColor.RED
                };

                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("TeamServiceDialog", null, inputParams);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Records the team as a sent request, with the current teamOpenedTriggerId, before the
        /// join call is made.
        /// </summary>
        public bool JoinTeamWithCheck(TeamItem team)
        {
            if (JoinRequestCheck(team))
            {
                AddSentRequestId(team.Id);
                JoinTeam(team.Id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works like JoinTeamWithCheck, but sends a request instead of joining directly.
        /// </summary>
        public bool RequestTeamWithCheck(TeamItem team)
        {
            if (JoinRequestCheck(team))
            {
                AddSentRequestId(team.Id);
                RequestTeam(team.Id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the trigger here so that TrackOnTeamCreated reports the trigger in effect when
        /// creation was asked for.
        /// </summary>
        public override void CreateTeam(string name, string description, int badgeId, TeamType teamType, int minLevel)
        {
            base.CreateTeam(name, description, badgeId, teamType, minLevel);

            _teamCreateTriggerId = teamOpenedTriggerId;
        }

        /// <summary>
        /// Only a successful creation is followed up: the player's team is fetched and passed first
        /// to the after-create handling, then to analytics. Other statuses get no handling here.
        /// </summary>
        protected override void OnTeamCreated(GameServerResponse<TeamResponse> response)
        {
            if (response.status == GameServerResponseStatus.Ok)
            {
                Server.GetMyTeam(x =>
                {
                    OnGetMyTeamAfterCreate(x);
                    TrackOnTeamCreated(x);
                });
            }
        }

        /// <summary>
        /// After the base handling, drops the sent-request entry for the team the player now
        /// belongs to.
        /// </summary>
        protected override void OnGetMyTeam(GameServerResponse<MyTeamResponse> response)
        {
            base.OnGetMyTeam(response);

            if (currentTeam != null && IsRequestSent(currentTeam.Id))
            {
                SentRequestData requestData = _sentRequestsData
                    .FirstOrDefault(t => t.teamId == currentTeam.Id);

                _sentRequestsData.Remove(requestData);
            }
        }

        /// <summary>
        /// Fetches the friends list before sending the create event, so the event can include the
        /// number of distinct teams that friends belong to.
        /// </summary>
        protected void TrackOnTeamCreated(GameServerResponse<MyTeamResponse> response)
        {
            if (response.status == GameServerResponseStatus.Ok)
            {
                RequestFriendsList(friends =>
                {
                    MyTeamResponse team = response.responseData.data;
                    // Any trigger other than None is reported as "tourn".
                    string triggerId = _teamCreateTriggerId != AnalyticsPopupTriggerId.None ? "tourn" : "none";
                    int teamsWithFriends = 0;
                    if (friends != null && friends.friends != null)
                    {
                        teamsWithFriends = GetTeamsWithFriendsCount(friends.friends);
                    }
                    EventManager.Instance.Call<ITeamsAnalytics>(x => x.CreateTeam(team.teamType, team.teamId, 
                        -1, team.minMatch3Level, createTeamPrice.value, teamsWithFriends, triggerId));
                });
            }
        }

        /// <summary>
        /// Takes the sent-request entry of the joined team first, then empties the sent-request
        /// list after the base handling and before the friends callback runs. The join event
        /// reports the team's type, id, minimum level and size, the number of friends in this
        /// team, and the number of distinct teams with friends.
        /// </summary>
        protected override void OnGetMyTeamAfterJoin(GameServerResponse<MyTeamResponse> response)
        {
            SentRequestData requestData = response.responseData != null && response.responseData.data != null
                ? _sentRequestsData.Find(t => t.teamId == response.responseData.data.teamId)
                : null;

            base.OnGetMyTeamAfterJoin(response);

            _sentRequestsData.Clear();

            if (response.status == GameServerResponseStatus.Ok &&
                response.responseData != null &&
                response.responseData.data != null)
            {
                RequestFriendsList(friends =>
                {
                    MyTeamResponse team = response.responseData.data;

                    // The label is "tourn" when no entry is found for the team or its trigger is
                    // not None; it is "none" only for an entry recorded with None.
                    string triggerId = requestData == null || requestData.triggerId != AnalyticsPopupTriggerId.None ? "tourn" : "none";

                    int friendInTeamCount = 0, teamsWithFriends = 0;
                    if (friends != null && friends.friends != null)
                    {
                        // Friends' team ids are strings, so the team id is compared in its string
                        // form.
                        friendInTeamCount = friends.friends
                            .FindAll(f => f.tid == team.teamId.ToString()).Count;
                        teamsWithFriends = GetTeamsWithFriendsCount(friends.friends);
                    }
                    
                    EventManager.Instance.Call<ITeamsAnalytics>(x => x.JoinTeam(team.teamType, team.teamId, 
                        -1, team.minMatch3Level, team.membersCount, teamsWithFriends, friendInTeamCount, triggerId));
                });
            }
        }

        /// <summary>
        /// Counts distinct team ids among friends. Ids that do not parse as int are skipped, and
        /// zero or negative values are not counted. Example: tids "5", "5", "0", "x", "7" give 2.
        /// </summary>
        public int GetTeamsWithFriendsCount(List<ConnectFriendResponse.FriendInfo> friends)
        {
            List<int> teamIds = new List<int>();
            int cur = 0;
            for (int i = 0; i < friends.Count; i++)
            {
                if (!int.TryParse(friends[i].tid, out cur))
                {
                    continue;
                }

                if (cur > 0 && !teamIds.Contains(cur))
                {
                    teamIds.Add(cur);
                }
            }

            return teamIds.Count;
        }

        /// <summary>
        /// Passes on only the second argument of the ConnectFriends callback. The callback is
        /// invoked directly, so it must not be null.
        /// </summary>
        public void RequestFriendsList(Action<ConnectFriendResponse> callback)
        {
            GameController.Instance.Invite.ConnectFriends((x, y) =>
            {
                callback.Invoke(y);
            });
        }
    }
}
