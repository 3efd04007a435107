/*
 * One pending join request as listed in a team's data.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class JoinRequestResponseData : JSONUtilityData
    {
        public int id;

        public string name;

        public string fb;

        public int level;
    }
}
