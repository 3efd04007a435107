/*
 * A condition that holds when a quest with the configured id is among the quests available on the
 * current day of the current chapter. ReadXml reads that id from a nextquestname child element.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class ConditionNextQuestAction : ScConditionBase
    {
        /// <summary>
        /// Name of the quest expected among the available quests
        /// </summary>
        public string NextQuestName;

        public bool isComplete;

        public override void Update()
        {
            // The chain assumes a current chapter and a current day exist; either being null would
            // throw.
            List<Quest> availableQuests = MonoSingleton<QuestSystem>.Instance.GetCurrentChapter().GetCurrentDay().GetAvailableQuests();
            // Quests are matched by their Id against NextQuestName using ordinary string equality.
            foreach (Quest quest in availableQuests)
            {
                // State is reset to false on each pass, and the loop returns at the first match,
                // so it ends false when nothing matches. With an empty list the loop never runs
                // and the previous state remains.
                _state = false;

                if (quest.Id == NextQuestName)
                {
                    _state = true;
                    return;
                }
            }
        }

        public override bool ReadXml(XmlReader subtree)
        {
            base.ReadXml(subtree);
            string elName = string.Empty;
            string elValue = string.Empty;

            try
            {
                subtree.MoveToContent();

                while (subtree.Read())
                {
                    if (subtree.NodeType != XmlNodeType.Element)
                        continue;

                    elName = subtree.Name;

                    subtree.Read();
                    elValue = subtree.Value;

                    switch (elName)
                    {
                        case "nextquestname":
                            // The id is stored as read; whether such a quest exists is only seen
                            // in Update.
                            NextQuestName = elValue;
                            continue;
                        default:
                            Debug.LogFormat("Unknown parameter: {0} : {1}", elName, elValue);
                            continue;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError((object)e.Message);
            }
            return false;
        }
    }
}
