/*
 * Builds a quest tree from XML and runs quest state at play time. The tree holds chapters of
 * numbered days, days holding quests keyed by id and grouped by GroupId, and event packs gated by
 * unlock conditions. Parsing runs top down: Chapter.ReadXml hands each "day" subtree to
 * Day.ReadXml, which hands each "quest" subtree to Quest.ReadXml, and EventPack.ReadXml does the
 * same for its "quests" and "unlockconditions" elements. Every parsed quest starts Locked;
 * MakeAvailable opens it, Start moves it to Building and either completes it at once or starts a
 * timer, and Complete unlocks follow-up quests through the QuestSystem singleton's AllQuests map.
 * Update calls tick only Building quests, and NextDay advances the day or asks QuestSystem for the
 * next chapter.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// One chapter read from XML, whose days are keyed 1..N in document order; CurrentDayId picks
    /// the active one.
    /// </summary>
    public class Chapter
    {
        public string Id;
        public string Title;
        public Dictionary<int, Day> Days;
        /// <summary>
        /// 1-based key into Days; 0 means the chapter has no current day, and GetCurrentDay then
        /// returns null.
        /// </summary>
        public int CurrentDayId;
        public int No;        
        public int LocationIndex;
    
        public Chapter()
        {
            Days = new Dictionary<int, Day>();
        }
        /// <summary>
        /// Day ids come from position, not from the XML: the first "day" element gets 1, the second
        /// 2, and so on. A missing "locationindex" attribute becomes 0, since Convert.ToInt32 maps
        /// a null string to 0.
        /// </summary>
        public static Chapter ReadXml(XmlReader reader)
        {
            var retChapter = new Chapter();
            reader.MoveToContent();
            retChapter.Id = reader.GetAttribute("id");
            retChapter.LocationIndex = Convert.ToInt32(reader.GetAttribute("locationindex"));
            int previd = 1;
            // ReadToFollowing searches forward through everything below the chapter, so a "day"
            // element nested at any depth is picked up.
            while (reader.ReadToFollowing("day"))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // ReadSubtree confines Day.ReadXml to this one day element, so its search for
                    // "quest" elements cannot run on into the next day.
                    Day currentDay = Day.ReadXml(reader.ReadSubtree());
                    if (currentDay != null)
                    {
                        currentDay.Id = previd;
                        currentDay.ParentChapter = retChapter;
                        retChapter.Days.Add(previd, currentDay);
                        previd += 1;
                    }
                }
            }
            // A chapter with no days keeps CurrentDayId at 0, which the Update and RunZeroQuests
            // calls then treat as nothing to do.
            if (retChapter.Days.Count > 0)
            {
                retChapter.CurrentDayId = 1;
            }
            return retChapter;
        }

        /// <summary>
        /// Returns null for id 0 and for any id that has no entry in Days.
        /// </summary>
        public Day GetCurrentDay()
        {
            if (CurrentDayId == 0)
            {
                return null;
            }
            if (Days.ContainsKey(CurrentDayId))
            {
                return Days[CurrentDayId];
            }
            return null;
        }

        public void RunZeroQuests()
        {
            Day currentDay = GetCurrentDay();
            if (currentDay == null)
            {
                return;
            }
            currentDay.RunZeroQuests();
        }
        public void Update()
        {
            Day currentDay = GetCurrentDay();
            if (currentDay == null)
            {
                return;
            }
            currentDay.Update();
        }
        /// <summary>
        /// With days 1..3 and CurrentDayId 2, this moves to day 3 and runs its auto-start pass. On
        /// day 3 there is no key 4, so CurrentDayId stays 3 and QuestSystem is asked to move on to
        /// the next chapter.
        /// </summary>
        public void NextDay()
        {
            if (Days.ContainsKey(CurrentDayId + 1))
            {
                CurrentDayId++;
                RunZeroQuests();
            }
            else
            {
                //last day of chapter completed                

                MonoSingleton<QuestSystem>.Instance.NextChapter();
            }
        }
    }

    /// <summary>
    /// Quests of one day keyed by quest id, with the same Quest objects also bucketed into
    /// QuestGroups by GroupId.
    /// </summary>
    public class Day
    {
        /// <summary>
        /// Set by Chapter.ReadXml from the day's position, not read from the XML.
        /// </summary>
        public int Id;        
        public string Title;
        public Dictionary<string, Quest> Quests;
        public Dictionary<string, QuestGroup> QuestGroups;

        public Chapter ParentChapter;

        public Day()
        {
            this.Quests = new Dictionary<string, Quest>();

            this.QuestGroups = new Dictionary<string, QuestGroup>();
        }
        /// <summary>
        /// Every "quest" element below the day becomes a Quest parented to this day. AddQuest uses
        /// Dictionary.Add, so two quests with the same id in one day throw.
        /// </summary>
        public static Day ReadXml(XmlReader reader)
        {
            Day newDay = new Day();
            reader.MoveToContent();         
            while (reader.ReadToFollowing("quest"))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    Quest currentQuest = Quest.ReadXml(reader.ReadSubtree(), newDay);
                    if (currentQuest != null)
                    {
                        newDay.AddQuest(currentQuest);
                    }
                }
            }
            return newDay;
        }

        /// <summary>
        /// Smallest PriceStars among Available or Building quests, for example 3 for prices 3 and
        /// 5. It returns 0 when there are none, because Min throws on an empty sequence.
        /// </summary>
        public int GetMinKeysAmountForAvailableQuests()
        {
            List<Quest> q = GetAvailableQuests();
            return q.Count > 0 ? q.Min((x) => x.PriceStars): 0;
        }

        /// <summary>
        /// Building quests are listed together with Available ones, so quests in progress still
        /// show up.
        /// </summary>
        public List<Quest> GetAvailableQuests()
        {
            List<Quest> retQuests = new List<Quest>();
            foreach (var item in this.Quests.Values)
            {
                if (item.Status == Quest.State.Available ||
                    item.Status == Quest.State.Building)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        /// <summary>
        /// A day with no quests counts as completed, since All on an empty sequence is true.
        /// </summary>
        public bool IsAllQuestsCompleted()
        {
            return Quests.Values.All((x) => x.Status == Quest.State.Complete);
        }

        /// <summary>
        /// A group counts as available while GetAvalailableQuest returns a quest;
        /// GetCompletedQuestGroups collects the groups for which it returns null.
        /// </summary>
        public List<QuestGroup> GetAvailableQuestGroups()
        {
            List<QuestGroup> retQuests = new List<QuestGroup>();
            foreach (var item in QuestGroups.Values)
            {
                if (item.GetAvalailableQuest() != null)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        public List<Quest> GetCompletedQuests()
        {
            List<Quest> retQuests = new List<Quest>();
            foreach (var item in this.Quests.Values)
            {
                if (item.Status == Quest.State.Complete)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        public List<QuestGroup> GetCompletedQuestGroups()
        {
            List<QuestGroup> retQuests = new List<QuestGroup>();
            foreach (var item in QuestGroups.Values)
            {
                if (item.GetAvalailableQuest() == null)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        /// <summary>
        /// Starts at most one quest per call: the first Available autostart quest in dictionary
        /// enumeration order. The break stops the loop there.
        /// </summary>
        public void RunZeroQuests()
        {
            foreach (var item in Quests.Values)
            {
                if (item.Status == Quest.State.Available && item.Autostart)
                {
                    Debug.Log("AUTO-START QUEST " + item.Id);
                    item.Start();

                    break;
                }
            }
        }
        /// <summary>
        /// Only Building quests are ticked; Quest.Update itself also returns early when its timer
        /// is not active.
        /// </summary>
        public void Update()
        {
            foreach (var item in this.Quests.Values)
            {
                if (item.Status == Quest.State.Building)
                {
                    item.Update();
                }
            }
        }

        public int GetTotalQuestsCount()
        {
            return Quests.Count;
        }

        public int GetCompletedQuestsCount()
        {
            return Quests.Count(x => x.Value.Status == Quest.State.Complete);
        }

        /// <summary>
        /// A quest without a "groupId" attribute was given its own Id as GroupId, so it forms a
        /// group of one. A group is created the first time one of its quests is added.
        /// </summary>
        private void AddQuest(Quest quest)
        {
            this.Quests.Add(quest.Id, quest);

            var groupId = quest.GroupId;
            if (!QuestGroups.ContainsKey(groupId))
            {
                QuestGroups.Add(groupId, new QuestGroup(groupId));
            }
            QuestGroups[groupId].AddQuest(quest);
        }
    }

    /// <summary>
    /// Holds quests like a Day does, but is not tied to a chapter; GetAvailableQuestGroups hides
    /// its groups until every UnlockConditions entry is fulfilled.
    /// </summary>
    public class EventPack
    {
        public string Id;
        public string Title;
        public Dictionary<string, Quest> EventPackQuests;
        public List<UnlockConditionBase> UnlockConditions = new List<UnlockConditionBase>();
        public Dictionary<string, QuestGroup> QuestGroups;

        public EventPack()
        {
            EventPackQuests = new Dictionary<string, Quest>();
            QuestGroups = new Dictionary<string, QuestGroup>();
        }

        /// <summary>
        /// Walks every element under the pack. "unlockconditions" and "quests" are handed off as
        /// subtrees, and elements with any other name are ignored.
        /// </summary>
        public static EventPack ReadXml(XmlReader reader)
        {
            var retEventPack = new EventPack();
            reader.MoveToContent();
            retEventPack.Id = reader.GetAttribute("id");
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.Name)
                {
                    case "unlockconditions":
                        var unlockconditionsReader = reader.ReadSubtree();
                        retEventPack.ReadUnlockConditions(unlockconditionsReader);
                        break;
                    case "quests":
                        var questsReader = reader.ReadSubtree();
                        retEventPack.ReadQuests(questsReader);
                        break;
                }
            }


            return retEventPack;
        }

        /// <summary>
        /// Maps each condition's "type" attribute to a condition class. A missing or unknown type
        /// is logged and skipped, and a built condition is kept only when its own ReadXml returns
        /// true.
        /// </summary>
        void ReadUnlockConditions(XmlReader reader)
        {
            while (reader.ReadToFollowing("condition"))
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                var r = reader;
                var type = r.GetAttribute("type");

                UnlockConditionBase condition = null;

                if (type != null)
                {
                    switch (type)
                    {
                        case "locationunlocked":
                            condition = new UnlockConditionLocationUnlocked();
                            break;
                        case "questcompleted":
                            condition = new UnlockConditionQuestCompleted();
                            break;
                        case "questavailable":
                            condition = new UnlockConditionQuestAvailable();
                            break;
                        case "questunlocked":
                            condition = new UnlockQuestCondition();
                           break;
                        case "buildingprogress":
                            condition = new UnlockBuildingProgressCondition();
                           break;
                        case "petexist":
                           condition = new UnlockPetCondition();
                           break;
                       case "match3level":
                           condition = new UnlockConditionMatch3LevelCompleted();
                           break;
                        default:
                            Debug.LogFormat("Unknown condition type: {0}", type);
                            break;
                    }
                }
                else
                {
                    Debug.LogFormat("Unknown condition type: {0}", type);
                }

                // The condition reads its settings from the same reader, which is still positioned
                // on the "condition" element.
                if (condition != null && condition.ReadXml(r))
                {
                    UnlockConditions.Add(condition);
                }
            }
        }

        /// <summary>
        /// Quests read here get this pack as ParentEventPack and no ParentDay.
        /// </summary>
        void ReadQuests(XmlReader reader)
        {
            while (reader.ReadToFollowing("quest"))
            {
                if (reader.NodeType != XmlNodeType.Element) 
                    continue;

                Quest currentQuest = Quest.ReadXml(reader.ReadSubtree(), this);
                if (currentQuest != null)
                {
                    AddQuest(currentQuest);
                }
            }
        }

        public List<Quest> GetAvailableQuests()
        {
            List<Quest> retQuests = new List<Quest>();
            foreach (var item in this.EventPackQuests.Values)
            {
                if (item.Status == Quest.State.Available ||
                    item.Status == Quest.State.Building)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        /// <summary>
        /// A locked pack returns an empty list here, while GetAvailableQuests, GetCompletedQuests
        /// and GetCompletedQuestGroups do not check the lock.
        /// </summary>
        public List<QuestGroup> GetAvailableQuestGroups()
        {
            if (!IsEventPackUnlocked())
            {
                return new List<QuestGroup>(0);
            }

            List<QuestGroup> retQuests = new List<QuestGroup>();
            foreach (var item in QuestGroups.Values)
            {
                if (item.GetAvalailableQuest() != null)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        public List<Quest> GetCompletedQuests()
        {
            List<Quest> retQuests = new List<Quest>();
            foreach (var item in this.EventPackQuests.Values)
            {
                if (item.Status == Quest.State.Complete)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        public List<QuestGroup> GetCompletedQuestGroups()
        {
            List<QuestGroup> retQuests = new List<QuestGroup>();
            foreach (var item in QuestGroups.Values)
            {
                if (item.GetAvalailableQuest() == null)
                {
                    retQuests.Add(item);
                }
            }
            return retQuests;
        }

        /// <summary>
        /// Unlike Day.RunZeroQuests, this starts every Available autostart quest in one call, not
        /// just the first.
        /// </summary>
        public void RunZeroQuests()
        {
            foreach (var item in EventPackQuests.Values)
            {
                if (item.Status == Quest.State.Available && item.Autostart)
                {
                    item.Start();
                }
            }
        }
        public void Update()
        {
            foreach (var item in EventPackQuests.Values)
            {
                if (item.Status == Quest.State.Building)
                {
                    item.Update();
                }
            }
        }

        public int GetTotalQuestsCount()
        {
            return EventPackQuests.Count;
        }

        public List<QuestGroup> GetQuestGroupsList()
        {
            return QuestGroups.Values.ToList();
        }

        public int GetCompletedQuestsCount()
        {
            return EventPackQuests.Count(x => x.Value.Status == Quest.State.Complete);
        }

        /// <summary>
        /// True for a pack with no conditions, since All on an empty list is true.
        /// </summary>
        public bool IsEventPackUnlocked()
        {
            return UnlockConditions.All((x) => x.IsFullfilled());
        }

        /// <summary>
        /// Same grouping as Day.AddQuest; a repeated quest id throws from Dictionary.Add.
        /// </summary>
        private void AddQuest(Quest quest)
        {
            this.EventPackQuests.Add(quest.Id, quest);

            var groupId = quest.GroupId;
            if (!QuestGroups.ContainsKey(groupId))
            {
                QuestGroups.Add(groupId, new QuestGroup(groupId));
            }
            QuestGroups[groupId].AddQuest(quest);
        }
    }

    /// <summary>
    /// A single quest, parsed from XML and moved through its State values by MakeAvailable, Start
    /// and Complete, with an optional timer bound to a building.
    /// </summary>
    public class Quest
    {
        /// <summary>
        /// Order of the normal lifecycle: parsing sets Locked, MakeAvailable sets Available, Start
        /// sets Building and Complete sets Complete.
        /// </summary>
        public enum State
        {
            Locked,
            Available,
            Building,
            Complete
        }
        public string Id;
        public int SaveId;
        public string GroupId;
        /// <summary>
        /// Number of MakeAvailable calls still needed before the quest opens. It is not read from
        /// the XML here, so unless set elsewhere it starts at 0 and the first MakeAvailable opens
        /// the quest.
        /// </summary>
        public int RequiredQuests;
        public string Title;
        public string IconId;
        /// <summary>
        /// Duration as read from the XML, kept while Duration is changed by RestartTimer,
        /// SkipTimer, Update and forceComplete.
        /// </summary>
        public int DurationTotal;
        /// <summary>
        /// Timer length in the units of GetCurrentTimestamp; 0 means there is no running timer, and
        /// Start completes the quest at once.
        /// </summary>
        public int Duration;
        public int PriceStars;
        public int Frendies;

        public int Currency;

        public CrossCurrency TypeCurrency;

        public bool CanBuy;
        public State Status;
        
        public List<string> QuestsOnStart = new List<string>();
        public List<string> QuestsOnFinish = new List<string>();
        public string ActionsOnAvailable = string.Empty;
        public string ActionsOnStart = string.Empty;
        public string ActionsOnFinish = string.Empty;
        public Day ParentDay;        
        public EventPack ParentEventPack;


        public string TimedBuilding;
        public string SpeedupCharacter;
        public string RewardId;
        public bool SkippedByCoins { get; private set; }

        public bool TimerActive;
        /// <summary>
        /// Timestamp at which the timer ends, set by StartTimer and RestartTimer.
        /// </summary>
        private int _endTime;
        public bool Autostart;
        public bool EventsQuest;
        public QuestLaunchParams LaunchParams;

        // event
        public event System.Action<Quest> OnCompleted;

        public Quest()
        {

        }

        public Quest(Day parent)
        {
            ParentDay = parent;            
        }
        public Quest(EventPack ePack)
        {
            ParentEventPack = ePack;
        }

        public static int GetCurrentTimestamp()
        {
            return DateTimeUtils.GetCurrentTime();
        }

        public static Quest ReadXml(XmlReader reader, Day parent)
        {
            Quest newQuest = new Quest(parent);
            return RearQuestInfo(newQuest, reader);
        }

        public static Quest ReadXml(XmlReader reader, EventPack pack)
        {
            Quest newQuest = new Quest(pack);
            return RearQuestInfo(newQuest, reader);
        }

        /// <summary>
        /// Fills q from the current element's attributes. Missing numeric attributes become 0 and
        /// missing booleans become false, because Convert maps a null string to those values.
        /// "questsOnStart" and "questsOnFinish" are split on commas, so "a,b" gives ["a","b"]; both
        /// attributes are read without a null check.
        /// </summary>
        public static Quest RearQuestInfo(Quest q, XmlReader reader)
        {
            reader.MoveToContent();
            q.Id = reader.GetAttribute("id");
            q.SaveId = Convert.ToInt32(reader.GetAttribute("sid"));
            q.GroupId = reader.GetAttribute("groupId") ?? q.Id;
            q.IconId = reader.GetAttribute("icon");
            q.QuestsOnStart = 
                    new List<string>(reader.GetAttribute("questsOnStart").Split(','));
            q.QuestsOnFinish = 
                new List<string>(reader.GetAttribute("questsOnFinish").Split(','));
            q.Title = reader.GetAttribute("title");
            q.PriceStars = Convert.ToInt32(reader.GetAttribute("priceStars"));
            q.Frendies = Convert.ToInt32(reader.GetAttribute("friendies"));
            q.Currency = Convert.ToInt32(reader.GetAttribute("currency"));
            // An absent or empty attribute falls back to CrossCurrency.Unknown. Any other text
            // must be a CrossCurrency member name, or Enum.Parse throws.
            var typeCurrency = reader.GetAttribute("typeCurrenecy");
            if (!string.IsNullOrEmpty(typeCurrency))
            {
                q.TypeCurrency = (CrossCurrency)System.Enum.Parse(typeof(CrossCurrency), typeCurrency);
            }
            else
            {
                q.TypeCurrency = CrossCurrency.Unknown;
            }
            
            q.CanBuy = Convert.ToBoolean(reader.GetAttribute("canbuy"));
            q.Duration = Convert.ToInt32(reader.GetAttribute("duration"));
            q.DurationTotal = q.Duration;
            q.ActionsOnAvailable = reader.GetAttribute("onavailable");
            q.ActionsOnStart = reader.GetAttribute("onstart");
            q.ActionsOnFinish = reader.GetAttribute("onfinish");
            q.Autostart = Convert.ToBoolean(reader.GetAttribute("autostart"));
            q.EventsQuest = Convert.ToBoolean(reader.GetAttribute("eventsquest"));
            q.SpeedupCharacter = reader.GetAttribute("speedupcharacter");
            q.RewardId = reader.GetAttribute("rewardid");
            // Every parsed quest starts Locked, whatever the XML says.
            q.Status = State.Locked;
            return q;            
        }


        /// <summary>
        /// Wraps the flags in a QuestLaunchParams and forwards them to the other overload.
        /// </summary>
        public void Start(bool forceComplete = false, 
            bool saveWhenComplete = true, 
            bool skippedByCoins = false, 
            bool isUnlockedByFriendies = false)
        {
            var p = new QuestLaunchParams()
            {
                forceComplete = forceComplete,
                saveWhenComplete = saveWhenComplete,
                skippedByCoins = skippedByCoins,
                IsUnlockedByFriendies = isUnlockedByFriendies
            };
            
            Start(p);
        }

        /// <summary>
        /// Steps run in this order: set Building, play the start cutscene, log analytics, open the
        /// QuestsOnStart quests, then complete at once or start the timer, and finally hide the
        /// interior icons. The analytics call sits in a try block, so a failure there is logged and
        /// the start still goes on.
        /// </summary>
        public void Start(QuestLaunchParams launchParams)
        {
            LaunchParams = launchParams;
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogWarningFormat("Quest started (id: {0}", Id);
            }
            Status = State.Building;
            SkippedByCoins = LaunchParams.skippedByCoins;

            if (ActionManager.Instance != null &&
                !string.IsNullOrEmpty(ActionsOnStart))
            {
                ActionManager.Instance.TryPlayCutscene(ActionsOnStart, this);
            }
            //analytics
            try
            {
                if (MonoSingleton<AnalyticsController>.HasInstance &&
                    CanPassQuestByFrendies() && 
                    launchParams.IsUnlockedByFriendies)
                {
                    MonoSingleton<AnalyticsController>.Instance.TrackQuestByFrendiesStarted(this.Id, this.Frendies);
                }
                
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("Quest::Start " + e.Message);
            }

            var qs = MonoSingleton<QuestSystem>.Instance;

            // Ids that are not in AllQuests are skipped. Each listed quest gets exactly one
            // MakeAvailable call, which lowers its RequiredQuests by one.
            foreach (var item in QuestsOnStart)
            {
                if (qs.AllQuests.ContainsKey(item))
                {
                    qs.AllQuests[item].MakeAvailable();
                }
            }

            // forceComplete zeroes Duration, so the check below completes the quest inside this
            // call.
            if (this.LaunchParams.forceComplete)
            {
                Duration = 0;
            }

            // A Duration of 0, whether from the XML or forced, completes the quest here; any other
            // value starts the timer.
            if (Duration == 0)
            {
                this.Complete(this.LaunchParams.saveWhenComplete);
            }
            else
            {
                StartTimer();
            }

            var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            var icons = window.iconsContainer;
            icons.ShowHideInteriorIcons(false);
        }
            
    
        /// <summary>
        /// Sets the end time to now plus Duration, so now 1000 and Duration 60 give 1060. If
        /// TimedBuilding does not resolve to a building, the timer flag and end time stay set but
        /// no build starts and progress is not saved.
        /// </summary>
        public void StartTimer()
        {
            // A zero Duration completes the quest instead of starting a timer.
            if (Duration == 0)
            {//HACK TO PROCCED ERRORS
                Complete();
                return;
            }
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogWarningFormat("Quest timer started (id: {0}", Id);
            }
            TimerActive = true;
            _endTime = GetCurrentTimestamp() + Duration;
            Building build = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(TimedBuilding);
            if (build == null)
            {
                return;
            }
            build.StartTimedBuild(this);
            MonoSingleton<QuestSystem>.Instance.SaveProgress();
        }

        /// <summary>
        /// Resumes a timer from a stored end time, and Duration becomes the time left. With end
        /// 1050 and now 1000, Duration is 50. With end 990, Duration is clamped to 1, which keeps
        /// it nonzero so Update ends the timer on its next tick.
        /// </summary>
        public void RestartTimer(int endTime)
        {
            // A quest without a TimedBuilding cannot be resumed, and nothing changes.
            if (string.IsNullOrEmpty(TimedBuilding))
            {
                return;
            }
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogWarningFormat("Quest timer restarted (id: {0}", Id);
            }
            Building build = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(TimedBuilding);
            if (build == null)
            {
                return;
            }
            _endTime = endTime;
            TimerActive = true;
            Duration = endTime - GetCurrentTimestamp();
            if (Duration <= 0)
            {
                Duration = 1;
            }
            build.StartTimedBuild(this);
        }

        /// <summary>
        /// Reports 0 once Duration is 0, so Update never treats a finished timer as expired again.
        /// </summary>
        public int GetEndTime()
        {
            return Duration == 0 ? 0 : _endTime;
        }
        /// <summary>
        /// Clamped at 0 once the end time has passed.
        /// </summary>
        public int GetRemainingTime()
        {

            int d = _endTime - GetCurrentTimestamp();
            return d < 0 ? 0 : d;

        }

        /// <summary>
        /// The money price is PriceStars times the BuyQuestPrice setting, so 3 stars at 10 gives
        /// 30. It is 0 when the quest cannot be bought.
        /// </summary>
        public int GetQuestMoneyPrice()
        {
            if (!CanBuy)
            {
                return 0;
            }

            var gameSettings = ResourceManager.GetGameSettings();

            int retVal = this.PriceStars * gameSettings.BuyQuestPrice;
            return retVal;
        }

        /// <summary>
        /// The skip price comes from the game settings and depends only on the time still left.
        /// </summary>
        public int GetSkipPrice()
        {
            int t = GetRemainingTime();
            return  ResourceManager.GetGameSettings().GetSpeedUpPrice(t);
        }

        /// <summary>
        /// Returns false and changes nothing when the coins cannot be spent. Otherwise Duration
        /// drops to 0 and the building is told its timer ended with true. If the building is
        /// missing it still returns true, and Update then returns early because Duration is 0.
        /// </summary>
        public bool SkipTimer()
        {
            int t = GetRemainingTime();
            int price = GetSkipPrice();

            var source = GameManager.Managers.CurrencyGetter;

            if (!source.FindForCoins().TrySpendCoins(price, false))
            {
                return false;
            }


            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogWarningFormat("Quest timer skipped (id: {0}", Id);
            }

            Duration = 0;
            Building build = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(TimedBuilding);
            if (build == null)
            {
                return true;
            }

            build.BuildTimerTimeout(true);
            TimerActive = false;

            MonoSingleton<QuestSystem>.Instance.SaveProgress();

            return true;
        }

        public string GetQuestIconName()
        {
            return IconId;
        }

        /// <summary>
        /// Reached through Day.Update and EventPack.Update for Building quests. The strict
        /// comparison expires the timer on the first tick after the end time. With a building
        /// present, the building gets BuildTimerTimeout(false) and the timer is cleared without
        /// completing the quest here; without a building, the quest completes directly.
        /// </summary>
        public void Update()
        {
            if (!TimerActive) return;
            if (Duration == 0) return;
            if (GetEndTime() < GetCurrentTimestamp() && this.TimedBuilding != string.Empty)
            {
                Building build = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(TimedBuilding);
                if (build == null)
                {
                    this.Complete(true);
                    return;
                }

                build.BuildTimerTimeout(false);
                TimerActive = false;
                Duration = 0;
            }
        }

        /// <summary>
        /// TimedBuilding is cleared before the status check, so even a repeated call drops the
        /// building link. Past that check everything runs at most once: unlocking QuestsOnFinish,
        /// the finish cutscene and the save.
        /// </summary>
        public void Complete(bool saveWhenComplete = true)
        {
            this.TimedBuilding = string.Empty;
            if (Status == State.Complete)
            {
                return;
            }
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogWarningFormat("Quest completed (id: {0}", Id);
            }
            Status = State.Complete;
            TimerActive = false;
            if (ActionManager.Instance != null &&
                !string.IsNullOrEmpty(ActionsOnFinish))
            {
                ActionManager.Instance.TryPlayCutscene(ActionsOnFinish, this, 
                    x =>
                    {
                        MonoSingleton<AnalyticsController>.Instance.TutorialSteps.OnQuestStarted(this.Id);
                    });
            }

            var qs = MonoSingleton<QuestSystem>.Instance;

            foreach (string item in QuestsOnFinish)
            {
                if (qs.AllQuests.ContainsKey(item))
                {
                    qs.AllQuests[item].MakeAvailable();
                }
            }
            // Completing an autostart quest skips the QuestSystem's auto-start pass; completing
            // any other quest runs it.
            if (!Autostart)
            {
                qs.RunZeroQuests();
            }
            // Passing false leaves saving to the caller.
            if (saveWhenComplete)
            {
                qs.SaveProgress();
            }
        }

        /// <summary>
        /// Each call lowers RequiredQuests, and the quest opens once it reaches 0 or below, so a
        /// value of 2 needs two calls. A Building or Complete quest keeps its status, although the
        /// counter still drops. The cutscene and notifier run only when the status actually
        /// changes, and execute false suppresses just the notifier.
        /// </summary>
        public void MakeAvailable(bool execute = true)
        {
            RequiredQuests--;
            if (RequiredQuests <= 0 && Status != State.Building && Status != State.Complete)
            {
                State oldstate = Status;
                Status = State.Available;
                if (ActionManager.Instance != null &&
                    !string.IsNullOrEmpty(ActionsOnAvailable) &&
                    oldstate != this.Status)
                {
                    ActionManager.Instance.TryPlayCutscene(ActionsOnAvailable, this);
                }
                if (execute && oldstate != this.Status && MonoSingleton<GameController>.Instance.UINotifications != null)
                {
                    MonoSingleton<GameController>.Instance.UINotifications.SetViewedNotifier("Quests", false);
                }
            }
        }

        /// <summary>
        /// Shows and refreshes the interior icons that Start hid, then fires OnCompleted once and
        /// drops all subscribers.
        /// </summary>
        public void OnQuestCompleted()
        {
            var window = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            var container = window.iconsContainer;
            container.ShowHideInteriorIcons(true);
            container.UpdateInteriorIcons(container.InteriorIconsDelay, true);
            
            OnCompleted?.Invoke(this);
            OnCompleted = null;
        }

        /// <summary>
        /// A quest with a positive Frendies count can be passed by friends; Start uses this check
        /// before tracking analytics.
        /// </summary>
        public bool CanPassQuestByFrendies()
        {
            return Frendies > 0;
        }

        /// <summary>
        /// Null when the quest has no RewardId; otherwise the pack is looked up by that name in the
        /// "settings" bundle.
        /// </summary>
        public BaseRewardPack GetRewardPack()
        {
            return string.IsNullOrEmpty(RewardId) ? null : 
                MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<BaseRewardPack>("settings", RewardId, true);
        }
    }
}
