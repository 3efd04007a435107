/// <summary>
/// Groups analytics event names into three nested static classes, so callers name an event by
/// constant instead of literal text. The string value is the event name, not the identifier, and
/// several values differ from their identifiers: ON_LIVE_KEEP holds "KeepAlive" and ON_USED_ITEM
/// holds "OnItemUsed". Being const, the values are compiled into every caller, so changing one
/// means rebuilding the code that uses it.
/// </summary>
public static class AnalyticsEvents
{
    /// <summary>
    /// Account, login, push token and social network connection events.
    /// </summary>
    public static class CommonEvents
    {
        public const string CREATE_ACCOUNT           = "CreateAccount";
        public const string ON_LOGIN                 = "OnLogin";
        public const string ON_LOGOUT                = "OnLogout";
        public const string USER_ON_SN_CONNECT       = "OnUserSNConnect";
        public const string USER_ON_SN_DISCONNECT    = "OnUserSNDisconnect";
        public const string USER_ON_ACTIVE           = "OnUserActive";
        public const string SET_USER_PN_TOKEN        = "SetUserPnToken";
    }
    
    /// <summary>
    /// Gameplay and progress events, such as level end, item use, bonuses, cheats, quests and
    /// building changes.
    /// </summary>
    public static class GameEvents
    {
        public const string ON_LEVEL_END            = "OnLevelEnd";
        public const string UPDATE_USER_INFO        = "UpdateUserInfo";
        public const string ON_USED_ITEM            = "OnItemUsed";
        public const string ON_LIVE_KEEP            = "KeepAlive";
        public const string INSERT_USER_BONUS       = "InsertUserBonus";
        public const string INSERT_USER_CHEAT       = "InsertUserCheat";
        public const string ON_QUEST_COMLETED       = "OnQuestCompleted";
        public const string ON_BUILD_UP_SPEED       = "OnBuildUpSpeed";
        public const string ON_BUILDING_CUSTOMIZED  = "OnBuildingCustomized";
    }
    
    /// <summary>
    /// Purchase, rating, invite, lives and push reaction events.
    /// </summary>
    public static class SocialEvents
    {
        public const string ON_ITEM_PURCHASED      = "OnItemPurchased";
        public const string ON_USER_RATE_APP       = "OnUserRateApp";
        public const string ON_USER_INVITE_FRIENDS = "OnUserInviteFriends";
        public const string ON_USER_LIVES_ACTION   = "OnUserLivesAction";
        public const string ON_USER_LIVES_REACTION = "OnUserLivesReaction";
        public const string ON_PN_REACTION         = "OnPnReaction";
    }
}
