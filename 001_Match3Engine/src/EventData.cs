/*
 * Save data for live events. It is a list of per-event records, each with an id, currency, started
 * and cutscene flags, progress, start and end dates, and reward and cutscene lists. Subclasses add
 * tournament parts or a piggy bank balance. GetEventSave looks up a record by its id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventData : BaseData, ISerializationCallbackReceiver
{
    /// <summary>
    /// Marked NonSerialized, so Unity's serializer skips this list, and it starts empty on each new
    /// instance.
    /// </summary>
    [NonSerialized]
    public List<SEvent> events = new List<SEvent>();

    [SerializeField]
    public override void Apply()
    {
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Returns the first record whose id matches, or null when none does.
    /// </summary>
    public SEvent GetEventSave(string id)
    {
        return events.Find(x => x.id == id);
    }

    public void OnBeforeSerialize()
    {
    }

    public void OnAfterDeserialize()
    {
    }

    [Serializable]
    public class SEvent
    {
        public string id;
        public SoftCurrencyType currencyType;

        public bool started;
        public int progress;
        public int startDate;
        public int endDate;
        public bool viewedStartCutscene;
        public bool viewedFinishCutscene;

        public List<int> rewards = new List<int>();
        public List<int> cutscenes = new List<int>();
    }

    [Serializable]
    public class STournamentEvent : SEvent
    {
        public List<STournamentPart> ps = new List<STournamentPart>();

        [Serializable]
        public struct STournamentPart
        {
            public string id;
            public TournamentEventItem.TournamentType t;
            public TournamentEventItem.TournamentStatus st;
            public int et;
            public int pos;
            public int s;
            public int prevScores;
        }
    }

    [Serializable]
    public class SInfinityEvent : SEvent { }

    [Serializable]
    public class SPiggyBankEvent : SEvent
    {
        public int balance;
    }
}
