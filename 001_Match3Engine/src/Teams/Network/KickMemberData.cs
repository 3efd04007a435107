/*
 * Payload naming the user to remove from the team.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class KickMemberData : JSONUtilityData
    {
        public string userId;
    }
}
