/*
 * Team analytics: team creation with coins spent, joining with team and friend counts, team info
 * display, no-internet events, and rating statistics built from rating items.
 */
using System.Collections.Generic;

public interface ITeamsAnalytics : IEventHandler
{
    void CreateTeam(int teamType, int teamId, int league, int requiredLevel, int coinsSpent, int groupsWithFriendsCount, string triggerId);

    void JoinTeam(int teamType, int teamId, int league, int teamLevel, int membersCount, int groupsWithFriednsCount, int friendsInGroup, string triggerId);

    void DisplayTeamInfo(int groupsWithFriendsCount);
    void NoInternet();
    /// <summary>
    /// isAuto separates automatic statistics reports from the other kind.
    /// </summary>
    void Statistics(List<PlayerRating.RatingItem> ratingItems, int rating, bool isAuto);
}
