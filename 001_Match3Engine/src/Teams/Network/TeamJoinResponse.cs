/*
 * Server reply carrying a single boolean data flag for a join.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class TeamJoinResponse
    {
        public bool data;
    }
}
