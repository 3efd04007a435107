/*
 * A condition on whether a named quest in the quest system is complete. isComplete picks which
 * outcome counts as met. ReadXml reads the quest name and the flag from child elements.
 */
using System;
using System.Xml;
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class ConditionCompleteQuestAction : ScConditionBase
    {
        /// <summary>
        /// Name the quest, check it is complete or not
        /// </summary>
        public string QuestName;

        public bool isComplete;

        public override void Update()
        {
            var quest = MonoSingleton<QuestSystem>.Instance.GetQuestByName(QuestName);

            // An unknown quest name gives false, whatever isComplete says.
            if (quest == null)
            {
                _state = false;
                return;
            }

            bool questIsComplete = quest.Status.Equals(Quest.State.Complete);
            // Example: with isComplete false, a quest that is not yet complete gives true; once it
            // completes, the result turns false.
            _state = isComplete == questIsComplete;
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
                        // The quest name comes from the questid element, not from an element named
                        // after the field.
                        case "questid":
                            QuestName = elValue;
                            continue;
                        case "iscomplete":
                            // Convert.ToBoolean accepts only true or false text, in any case;
                            // other text such as 1 throws and ends up in the catch.
                            isComplete = Convert.ToBoolean(elValue);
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
