/*
 * The player's own team: a team with its members and its coins. The badge's background and icon
 * are both picked by the team's badge (avatar) id; the level comes from the coins through the teams
 * controller's level table.
 */
using System.Collections.Generic;

namespace Teams
{
    public class MyTeamItem : TeamItem
    {
        public List<TeamMemberItem> MemberItems { get; set; } = new List<TeamMemberItem>();

        public int Coins { get; set; }

        public int BadgeBack
        {
            get { return Badge; }
        }

        public int BadgeIcon
        {
            get { return Badge; }
        }

        public int Level
        {
            get { return GameManager.Managers.TeamsController.GetLevel(Coins); }
        }
    }
}
