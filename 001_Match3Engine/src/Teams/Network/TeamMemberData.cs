/*
 * One team member record as sent by the server; team and member list replies carry these.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class TeamMemberData : JSONUtilityData
    {
        public int id;
        public string name;
        public string fb;
        public int level;
        public int teamHelps;
        public int teamJoinDate;
        public int teamCoins;
        public string teamStatus;
        public bool on;
        public int rating;
        public int aid;
    }
}
