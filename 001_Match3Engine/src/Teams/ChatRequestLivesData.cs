/*
 * Tracks help on a lives request: th counts helpers, helps lists their ids, and used blocks both
 * further help and collection.
 */
using System.Collections.Generic;

namespace Teams
{
    public class ChatRequestLivesData : JSONUtilityData
    {
        public string n;
        public string fb;
        public int th;
        public bool used;
        public List<string> helps = new List<string>();

        /// <summary>
        /// Adds a helper only once; a repeated id neither counts nor is appended.
        /// </summary>
        public void Help(string userId)
        {
            if (!helps.Contains(userId))
            {
                th++;
                helps.Add(userId);
            }
        }

        public bool CanHelp(string userId, int maxTeamHelpCount)
        {
            return !helps.Contains(userId) && !used && th < maxTeamHelpCount;
        }

        /// <summary>
        /// Collectable once th reaches the limit while used is false; with a limit of 5, a th of 5
        /// returns true.
        /// </summary>
        public bool CanGetHelp(int maxTeamHelpCount)
        {
            return !used && th >= maxTeamHelpCount;
        }

        /// <summary>
        /// Counts and appends without the duplicate check that Help applies, so one id can raise th
        /// twice.
        /// </summary>
        public void CheatingHelp(string userId)
        {
            th++;
            helps.Add(userId);
        }
    }
}
