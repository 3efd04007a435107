/*
 * Plain-field form of a team's data, including pending join requests and members; tid starts at -1
 * rather than 0.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class MyTeamResponseData : JSONUtilityData
    {
        public string name;
        public int tid = -1;
        public int ce;
        public int aid;
        public string d;
        public string lg;
        public int tt; // team type
        public int ml;
        public int mc;
        public int pw; // team power
        public JoinRequestResponseData[] jr;
        public TeamMemberData[] members;
    }
}
