/*
 * Payload naming a team by id.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class TeamRequestData : JSONUtilityData
    {
        public int teamId;
    }
}
