/*
 * Chat user record holding n, fb and the level lvl.
 */
using System;

namespace Teams.Network
{
    [Serializable]
    public class ChatUserData : JSONUtilityData
    {
        public string n;
        public string fb;
        public int lvl;
    }
}
