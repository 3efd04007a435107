/*
 * One member of the player's team, made from the server's member record.
 */
namespace Teams
{
    public class TeamMemberItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }

        public int TeamJoinDate { get; set; }

        public int TeamCoins { get; set; }
    }
}
