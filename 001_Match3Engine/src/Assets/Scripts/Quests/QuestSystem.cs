/*
 * Keeps one parsed quest data set per scene and exposes the active one through its properties and
 * lookups. The first Initialize parses every scene's quest XML and applies saved progress to the
 * GardenScene and Island sets, then selects the set for the given scene. Later calls only switch
 * the selection until Reset clears everything. Each frame the active chapter is ticked, and
 * chapter switches, zero-quest runs and day advances all act on the active set. Most members
 * dereference the active set, so Initialize must run first.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Meta;
using UnityEngine;

namespace Assets.Scripts.Quests
{
    public class QuestSystem : MonoSingleton<QuestSystem>
    {
        public Dictionary<string, Chapter> Chapters => _questsData.Chapters;

        public Dictionary<string, EventPack> EventPacks => _questsData.EventPacks;
        
        public Dictionary<string, Quest> AllQuests => _questsData.AllQuests;

        public Dictionary<string, QuestGroup> AllQuestGroups => _questsData.AllQuestGroups;

        public Dictionary<int, Quest> QuestMapper => _questsData.QuestMapper;

        public string CurrentChaperId
        {
            get => _questsData.CurrentChaperId;
            set => _questsData.CurrentChaperId = value;
        }

        /// <summary>
        /// True only while a scene's set is selected and its quest table exists; Reset makes it
        /// false again, so the next Initialize parses again.
        /// </summary>
        public bool IsInitialized => _questsData != null && _questsData.AllQuests != null;

        private QuestsData _questsData;
        /// <summary>
        /// Parsed sets keyed by scene id; SaveProgress and IsQuestComplete read them whatever scene
        /// is active.
        /// </summary>
        private Dictionary<string, QuestsData> _questsDataDict = new Dictionary<string, QuestsData>();

        public void Initialize(SceneSettingsSO settings)
        {
            if(!IsInitialized)
            {
                foreach (SceneSettingsSO sceneSS in GameManager.SceneModule.settingsContainer.scenes)
                {
                    TextAsset asset = sceneSS.questsXml.GetSource();
                    QuestsData data = new QuestsData(asset);

                    // Saved progress is applied straight after parsing, so the stored set already
                    // holds the player's state before anything reads it. Only these two scene ids
                    // get saved progress.
                    if (sceneSS.sceneId.Equals("GardenScene"))
                    {
                        StorageController.Instance.SavesData.QB.ApplyData(data);
                    }
                    else if (sceneSS.sceneId.Equals("Island"))
                    {
                        StorageController.Instance.SavesData.IQB.ApplyData(data);
                    }

                    _questsDataDict.Add(sceneSS.sceneId, data);
                }
            }

            // settings.sceneId must be one of the container's scene ids, or the indexer throws
            // KeyNotFoundException.
            _questsData = _questsDataDict[settings.sceneId];
        }

        private void Update()
        {
            if (IsInitialized)
            {
                GetCurrentChapter()?.Update();
            }
        }

        public void Reset()
        {
            if (IsInitialized)
            {
                _questsData = null;
                _questsDataDict.Clear();
            }
        }

        public void TryRunZeroQuests()
        {
            RunZeroQuests();

            // RunZeroQuests may put off its work until a dialog closes, but this check runs at
            // once, so the day can be checked before the zero quests have run.
            CheckForNextDay();
        }

        public void SaveProgress()
        {
            QuestsData data;
            // Each loaded scene's progress is copied into its save block, and then everything is
            // written with a single SaveAll call.
            if (_questsDataDict.TryGetValue("GardenScene", out data))
            {
                StorageController.Instance.SavesData.QB.UpdateData(data);
            }
            if (_questsDataDict.TryGetValue("Island", out data))
            {
                StorageController.Instance.SavesData.IQB.UpdateData(data);
            }
            StorageController.Instance.SaveAll(false);
        }

        public List<EventPack> GetCurrentEventPacks()
        {
            List<EventPack> eventPacks = new List<EventPack>();
            
            foreach(var p in _questsData.EventPacks)
            {
                eventPacks.Add(p.Value);
            }

            return eventPacks;
        }

        public List<EventPack> GetUnlokedEventPacks()
        {
            List<EventPack> eventPacks = new List<EventPack>();

            foreach (var p in _questsData.EventPacks)
            {
                if(p.Value.IsEventPackUnlocked())
                {
                    eventPacks.Add(p.Value);
                }
            }

            return eventPacks;
        }

        /// <summary>
        /// Counts quest groups, not single quests: each group in an unlocked pack adds one, which
        /// matches the unit GetUnlockedEventPackCompletedQuestsCount counts in.
        /// </summary>
        public int GetUnlockedEventPackQuestsCount()
        {
            int unlockedEventPacksQuestsCount = 0;
            
            List<EventPack> unlockedEventPacks = GetUnlokedEventPacks();

            for(int i = 0; i < unlockedEventPacks.Count; i++)
            {
                List<QuestGroup> questGroups = unlockedEventPacks[i].GetQuestGroupsList();

                for(int j = 0; j < questGroups.Count; j++)
                {
                    unlockedEventPacksQuestsCount++;
                }
            }

            return unlockedEventPacksQuestsCount;
        }

        /// <summary>
        /// Counts groups in unlocked packs whose quests are all Complete; with 4 groups and 1
        /// finished, this gives 1 against the 4 from the method above.
        /// </summary>
        public int GetUnlockedEventPackCompletedQuestsCount()
        {
            int unlockedEventPacksQuestsCompletedCount = 0;

            List<EventPack> unlockedEventPacks = GetUnlokedEventPacks();

            for (int i = 0; i < unlockedEventPacks.Count; i++)
            {
                List<QuestGroup> questGroups = unlockedEventPacks[i].GetQuestGroupsList();

                for (int j = 0; j < questGroups.Count; j++)
                {
                    if (questGroups[j].GroupIsCompleted())
                    {
                        unlockedEventPacksQuestsCompletedCount++;
                    }
                }
            }

            return unlockedEventPacksQuestsCompletedCount;
        }

        /// <summary>
        /// Picks the first chapter, in dictionary enumeration order, whose LocationIndex is 1 and
        /// returns its id; a null chapter table gives null.
        /// </summary>
        public string GetDefaultChapterId(QuestsData data)
        {
            if (data.Chapters != null)
            {
                Chapter defaultChapter = null;

                foreach (Chapter c in data.Chapters.Values)
                {
                    if (c.LocationIndex == 1)
                    {
                        defaultChapter = c;
                        break;
                    }
                }

                return defaultChapter.Id;
            }

            return null;
        }

        public Chapter GetCurrentChapter()
        {
            if (_questsData.Chapters.ContainsKey(_questsData.CurrentChaperId))
            {
                return _questsData.Chapters[_questsData.CurrentChaperId];
            }

            return null;
        }

        /// <summary>
        /// QuestsData.ReadXml numbers chapters from 1 in file order, so this moves to the next
        /// chapter in the file. Example: at No 2 it reports 1 to SocialServices.OnLocationCompleted
        /// and switches to the chapter with No 3. On the last chapter the report still happens, but
        /// no switch follows and it returns false.
        /// </summary>
        public bool NextChapter()
        {
            int currentChapterNo = 0;

            if (_questsData.Chapters.ContainsKey(_questsData.CurrentChaperId))
            {
                currentChapterNo = _questsData.Chapters[_questsData.CurrentChaperId].No;

                SocialServices.OnLocationCompleted(currentChapterNo - 1);

                foreach (var chapter in _questsData.Chapters)
                {
                    if (chapter.Value.No == currentChapterNo + 1)
                    {
                        Debug.Log($"Next chapter is {chapter.Key}");
                        _questsData.CurrentChaperId = chapter.Key;
                        RunZeroQuests();
                        GameController.Instance.OnChapterSwitch();
                        return true;
                    }
                }
            }

            return false;
        }

        public Quest GetQuestByName(string name)
        {
            return _questsData.AllQuests.TryGetValue(name, out Quest quest) ? quest : null;
        }
        
        /// <summary>
        /// Works on a given data set that need not be the active one; UpdateQuestDependencies
        /// resolves names through it.
        /// </summary>
        public Quest GetQuestByName(QuestsData data, string name)
        {
            return data.AllQuests.TryGetValue(name, out Quest quest) ? quest : null;
        }

        public bool IsQuestComplete(string questName)
        {
            // Always reads the GardenScene set, whatever scene is active; IsQuestCompleted reads
            // the active set instead.
            QuestsData data = _questsDataDict["GardenScene"];
            return data.AllQuests.ContainsKey(questName) && data.AllQuests[questName].Status == Quest.State.Complete;
        }

        public string GetQuestFullNameByPart(string namePart)
        {
            foreach (KeyValuePair<string, Quest> quest in _questsData.AllQuests)
            {
                // Case-insensitive substring match that returns the first hit in dictionary order;
                // an empty namePart matches the first quest, because IndexOf of an empty string is
                // 0.
                if (quest.Value.Id.IndexOf(namePart, System.StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return quest.Value.Id;
                }
            }

            return null;
        }

        public QuestGroup GetQuestGroupByGroupId(string groupId)
        {
            // Compares each value's GroupId instead of looking up by key, and returns the first
            // group whose GroupId is equal.
            foreach (KeyValuePair<string, QuestGroup> questGroup in _questsData.AllQuestGroups)
            {
                if (questGroup.Value.GroupId == groupId)
                {
                    return questGroup.Value;
                }
            }

            return null;
        }

        public void RunZeroQuests()
        {
            BaseDialog lastDialog = ManagerLocator.Get<IDialogManager>().GetLastDialog(null);
            // Unity's bool conversion treats a destroyed dialog as false. While a dialog is open,
            // Run waits until it closes; each call adds another OnClose handler, so several calls
            // before the close make Run run once per call.
            if (lastDialog)
            {
                lastDialog.OnClose += (_) =>
                {
                    Run();
                };
            }
            else
            {
                Run();
            }
        }

        /// <summary>
        /// Runs zero quests for the current chapter, if there is one, then for each event pack that
        /// is unlocked at the moment Run executes.
        /// </summary>
        private void Run()
        {
            Chapter ch = GetCurrentChapter();
            if (ch != null)
            {
                ch.RunZeroQuests();
            }

            foreach (EventPack evp in GetUnlokedEventPacks())
            {
                evp.RunZeroQuests();
            }
        }

        /// <summary>
        /// Checking if current day has all quests complete, if yes - go to the next one immediately.
        /// </summary>
        public void CheckForNextDay()
        {
            Chapter ch = GetCurrentChapter();
            if (ch == null)
            {
                return;
            }
            Day day = ch.GetCurrentDay();

            // Advances at most one day per call, even if the next day is also fully complete.
            if (day.IsAllQuestsCompleted())
            {
                ch.NextDay();
            }
        }

        public Quest GetAnyAvailableQuest()
        {
            Chapter ch = GetCurrentChapter();
            if (ch == null)
            {
                return null;
            }
            Day day = ch.GetCurrentDay();

            List<Quest> availableQuests = day.GetAvailableQuests();
            // Null when no chapter is current or the current day lists no available quests.
            return availableQuests.Count > 0 ? availableQuests.First() : null;
        }

        /// <summary>
        /// Restores availability from completed quests: each Complete quest makes every quest named
        /// in its QuestsOnStart and QuestsOnFinish available, passing false. Names not found in
        /// data are skipped, and quests listed only by incomplete quests are left as they are.
        /// </summary>
        public void UpdateQuestDependencies(QuestsData data)
        {
            foreach (Quest quest in data.AllQuests.Values)
            {
                if (quest.Status == Quest.State.Complete)
                {
                    for (int i = 0; i < quest.QuestsOnStart.Count; i++)
                    {
                        Quest questByName = GetQuestByName(data, quest.QuestsOnStart[i]);
                        if (questByName != null)
                        {
                            questByName.MakeAvailable(false);
                        }
                    }

                    for (int i = 0; i < quest.QuestsOnFinish.Count; i++)
                    {
                        Quest questByName = GetQuestByName(data, quest.QuestsOnFinish[i]);
                        if (questByName != null)
                        {
                            questByName.MakeAvailable(false);
                        }
                    }
                }
            }
        }

        public bool IsQuestCompleted(string questId)
        {
            // Reads the active set; an unknown id gives false.
            Quest quest = GetQuestByName(questId);
            if(quest != null && quest.Status == Quest.State.Complete)
            {
                return true;
            }

            return false;
        }
    }
}
