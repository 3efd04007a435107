/*
 * The teams' analytics (ITeamsAnalytics, heard through the EventManager): a team created or joined
 * (with its type, id, league, level, size, the player's friends in teams and the trigger), the team's
 * info shown, no internet, and the rating's statistics, each one DevToDev event with the player's level.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(fileName = "TeamsAnalytics", menuName = "Scriptable Objects/Analytics/TeamsAnalytics")]
public class TeamsAnalyticsImpl : ScriptableObject, ITeamsAnalytics
{
    private static IAnalyticsCustomEventsSender Sender
    {
        get { return MonoSingleton<DevToDevSystem>.Instance.Sender; }
    }

    public void CreateTeam(int teamType, int teamId, int league, int requiredLevel, int coinsSpent, int groupsWithFriendsCount, string triggerId)
    {
        AddTeam(teamType, teamId, league, requiredLevel, groupsWithFriendsCount, triggerId);
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_SPENT, coinsSpent);
        Send("team_create");
    }

    public void JoinTeam(int teamType, int teamId, int league, int teamLevel, int membersCount, int groupsWithFriednsCount, int friendsInGroup, string triggerId)
    {
        AddTeam(teamType, teamId, league, teamLevel, groupsWithFriednsCount, triggerId);
        Sender.AddParam("members", membersCount);
        Sender.AddParam("friends_in_team", friendsInGroup);
        Send("team_join");
    }

    public void DisplayTeamInfo(int groupsWithFriendsCount)
    {
        Sender.AddParam("teams_with_friends", groupsWithFriendsCount);
        Send("team_info");
    }

    public void NoInternet()
    {
        Send("team_no_internet");
    }

    public void Statistics(List<PlayerRating.RatingItem> ratingItems, int rating, bool isAuto)
    {
        for (int i = 0; i < ratingItems.Count; i++)
        {
            Sender.AddParam(string.Format("{0}_hits", ratingItems[i].type), ratingItems[i].Hits);
        }
        Sender.AddParam("rating", rating);
        Sender.AddParam("is_auto", isAuto ? 1 : 0);
        Send("team_statistics");
    }

    private static void AddTeam(int teamType, int teamId, int league, int teamLevel, int teamsWithFriends, string triggerId)
    {
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_TYPE_LOWERCASE, teamType);
        Sender.AddParam("team_id", teamId);
        Sender.AddParam("league", league);
        Sender.AddParam("team_level", teamLevel);
        Sender.AddParam("teams_with_friends", teamsWithFriends);
        Sender.AddParam("trigger_id", triggerId);
    }

    // Sends the event with the parameters added and the player's level.
    private static void Send(string eventName)
    {
        Sender.AddParam(AnalyticsConstants.DTD_PARAM_LEVEL_ID_LOWERCASE, MonoSingleton<StorageController>.Instance.Progress.Match3Level);
        Sender.Send(eventName);
    }
}
