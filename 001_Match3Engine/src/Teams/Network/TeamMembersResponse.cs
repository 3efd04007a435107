/*
 * Server reply wrapping an array of team member records.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class TeamMembersResponse
    {
        public TeamMemberData[] data;
    }
}
