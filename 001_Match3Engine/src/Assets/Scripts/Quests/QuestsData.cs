/*
 * Parses one quest XML asset into chapters and event packs, then collects their quests and quest
 * groups into id-keyed tables, maps quests by SaveId, and marks as Available each quest that no
 * other quest lists as a follow-up. The constructor creates the tables before ReadXml fills them
 * and copies the parsed event packs into an array afterwards. When the asset is missing or holds
 * no chapters, the quest tables stay empty and CurrentChaperId stays null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace Assets.Scripts.Quests
{
    public class QuestsData
    {
        /// <summary>
        /// Set by ReadXml to the first parsed chapter's key; QuestSystem reads and reassigns it to
        /// switch chapters.
        /// </summary>
        public string CurrentChaperId;

        public Dictionary<string, Quest> AllQuests;
        public Dictionary<string, QuestGroup> AllQuestGroups;

        /// <summary>
        /// Quests keyed by SaveId, rebuilt by CollectAllQuests.
        /// </summary>
        public Dictionary<int, Quest> QuestMapper;

        public Dictionary<string, Chapter> Chapters = new Dictionary<string, Chapter>();
        public Dictionary<string, EventPack> EventPacks = new Dictionary<string, EventPack>();

        /// <summary>
        /// Every event pack parsed at construction, copied once after ReadXml.
        /// </summary>
        public EventPack[] eventPacksUnlockedNow;

        public QuestsData(TextAsset asset)
        {
            Chapters = new Dictionary<string, Chapter>();
            EventPacks = new Dictionary<string, EventPack>();
            AllQuests = new Dictionary<string, Quest>();
            AllQuestGroups = new Dictionary<string, QuestGroup>();
            QuestMapper = new Dictionary<int, Quest>();
            ReadXml(asset);
            eventPacksUnlockedNow = EventPacks.Values.ToArray();
        }

        public int MaxLocationIndex { get; private set; }

        public bool ReadXml(TextAsset asset)
        {
            if (!asset)
            {
                Debug.Log("Problem loading XML");
                return false;
            }

            // Chapters are numbered from 1 in the order they appear; QuestSystem.NextChapter looks
            // for consecutive numbers.
            int questNo = 1;

            MemoryStream memoryStream = new MemoryStream(asset.bytes);
            XmlReader xml = XmlReader.Create(memoryStream);
            xml.MoveToContent();
            while (xml.Read())
            {
                if (xml.NodeType != XmlNodeType.Element)
                    continue;

                switch (xml.Name)
                {
                    case "mainstory":
                        XmlReader mainstoryXml = xml.ReadSubtree();
                        while (mainstoryXml.ReadToFollowing("chapter"))
                        {
                            if (mainstoryXml.NodeType == XmlNodeType.Element &&
                                mainstoryXml.Name == "chapter")
                            {
                                Chapter c = Chapter.ReadXml(mainstoryXml.ReadSubtree());
                                c.No = questNo;
                                // Chapter ids must be unique, because Dictionary.Add throws
                                // ArgumentException on a repeated key.
                                Chapters.Add(c.Id, c);
                                questNo++;
                            }
                        }
                        break;
                    case "events":
                        XmlReader eventsXml = xml.ReadSubtree();
                        while (eventsXml.ReadToFollowing("eventpack"))
                        {
                            if (eventsXml.NodeType == XmlNodeType.Element &&
                                eventsXml.Name == "eventpack")
                            {
                                EventPack eventPack = EventPack.ReadXml(eventsXml.ReadSubtree());
                                // An event pack whose ReadXml returns null is skipped.
                                if (eventPack != null)
                                    EventPacks.Add(eventPack.Id, eventPack);
                            }
                        }
                        break;
                    default:
                        continue;
                }
            }

            // UpdateQuestsRelations reads AllQuests, so it runs after CollectAllQuests. With no
            // chapters, event packs are still parsed, but none of their quests are collected.
            if (Chapters.Count > 0)
            {
                // The first entry enumerated becomes the current chapter.
                CurrentChaperId = Chapters.First().Key;

                CollectAllQuests();

                CollectAllQuestGroups();

                UpdateQuestsRelations();

                MaxLocationIndex = Chapters.Values.Max(x => x.LocationIndex);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Quest ids must be unique across all days of all chapters and all event packs, and so
        /// must SaveIds, because Add and ToDictionary throw on a repeated key.
        /// </summary>
        private void CollectAllQuests()
        {
            foreach (KeyValuePair<string, Chapter> chapter in Chapters)
            {
                foreach (KeyValuePair<int, Day> day in chapter.Value.Days)
                {
                    foreach (KeyValuePair<string, Quest> quest in day.Value.Quests)
                    {
                        AllQuests.Add(quest.Key, quest.Value);
                    }
                }
            }

            foreach (KeyValuePair<string, EventPack> chapter in EventPacks)
            {
                foreach (KeyValuePair<string, Quest> quest in chapter.Value.EventPackQuests)
                {
                    AllQuests.Add(quest.Key, quest.Value);
                }
            }

            QuestMapper = AllQuests.Values.ToDictionary(x => x.SaveId);
        }

        private void CollectAllQuestGroups()
        {
            foreach (KeyValuePair<string, Chapter> chapter in Chapters)
            {
                foreach (KeyValuePair<int, Day> day in chapter.Value.Days)
                {
                    foreach (KeyValuePair<string, QuestGroup> questGroup in day.Value.QuestGroups)
                    {
                        AllQuestGroups.Add(questGroup.Key, questGroup.Value);
                    }
                }
            }

            foreach (KeyValuePair<string, EventPack> eventPack in EventPacks)
            {
                foreach (KeyValuePair<string, QuestGroup> questGroup in eventPack.Value.QuestGroups)
                {
                    AllQuestGroups.Add(questGroup.Key, questGroup.Value);
                }
            }
        }

        /// <summary>
        /// RequiredQuests ends up as the number of quests that list this one in QuestsOnStart or
        /// QuestsOnFinish. Example: if A lists C in QuestsOnStart and B lists C in QuestsOnFinish,
        /// C gets 2 and keeps its status, while a quest listed nowhere gets 0 and becomes
        /// Available. Names missing from AllQuests are ignored.
        /// </summary>
        private void UpdateQuestsRelations()
        {
            foreach (KeyValuePair<string, Quest> q in AllQuests)
            {
                q.Value.RequiredQuests = 0;
            }

            foreach (KeyValuePair<string, Quest> kvpQuest in AllQuests)
            {
                Quest quest = kvpQuest.Value;
                if (quest.QuestsOnStart.Count > 0)
                {
                    foreach (string questOnStart in quest.QuestsOnStart)
                    {
                        if (AllQuests.ContainsKey(questOnStart))
                        {
                            AllQuests[questOnStart].RequiredQuests++;
                        }
                    }
                }

                if (quest.QuestsOnFinish.Count > 0)
                {
                    foreach (string questOnFinish in quest.QuestsOnFinish)
                    {
                        if (AllQuests.ContainsKey(questOnFinish))
                        {
                            AllQuests[questOnFinish].RequiredQuests++;
                        }
                    }
                }
            }

            foreach (KeyValuePair<string, Quest> quest in AllQuests)
            {
                if (quest.Value.RequiredQuests == 0)
                {
                    quest.Value.Status = Quest.State.Available;
                }
            }
        }
    }
}
