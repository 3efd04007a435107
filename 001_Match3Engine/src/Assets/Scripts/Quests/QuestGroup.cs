/*
 * Holds a list of quests that share a group id and reports on their progress: which quest to work
 * on next, how many are complete, and whether all of them are. The order in which quests were
 * added decides which quest the lookups return first.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Quests
{
    public class QuestGroup
    {
        public List<Quest> _quests = new List<Quest>();

        public QuestGroup(string groupId)
        {
            GroupId = groupId;
        }

        public string GroupId { get; private set; }

        public bool IsSingleQuestGroup()
        {
            return _quests.Count == 1;
        }

        public void AddQuest(Quest quest)
        {
            _quests.Add(quest);
        }

        /// <summary>
        /// Returns the first quest, in list order, whose status is Available or Building, or null
        /// when none is.
        /// </summary>
        public Quest GetAvalailableQuest()
        {
            for (int i = 0; i < _quests.Count; i++)
            {
                if (_quests[i].Status == Quest.State.Available || _quests[i].Status == Quest.State.Building)
                {
                    return _quests[i];
                }
            }

            return null;
        }

        public Quest GetAvalailableEventsQuest()
        {
            for (int i = 0; i < _quests.Count; i++)
            {
                if (!_quests[i].EventsQuest) continue;
                
                if (_quests[i].Status == Quest.State.Available || _quests[i].Status == Quest.State.Building)
                {
                    return _quests[i];
                }
            }

            return null;
        }

        public int GetGuestsCount()
        {
            return _quests.Count;
        }

        public int GetCompletedQuestsCount()
        {
            return _quests.Count(q => q.Status == Quest.State.Complete);
        }

        /// <summary>
        /// An empty group counts as completed, because both counts are then zero.
        /// </summary>
        public bool GroupIsCompleted()
        {
            return _quests.Count == _quests.Count(q => q.Status == Quest.State.Complete);
        }
    }
}
