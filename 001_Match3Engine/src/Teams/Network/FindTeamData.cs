/*
 * Team search payload; TryConnectByDeepLink fills teamName with an "id:" query.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class FindTeamData : JSONUtilityData
    {
        public string teamName = string.Empty;
    }
}
