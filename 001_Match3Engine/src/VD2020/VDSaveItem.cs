/*
 * Persisted state for the VD event: modifier value and timing, reward element states for the
 * default and elite tracks, goal and end progress, FUE flags and elite-pass ownership. Each stored
 * member carries a short ExtendedDataMember key, and the class is registered under class
 * identifier 12 with a subclass serializer. Reward states are kept in two dictionaries keyed by
 * element index, and helper methods upsert, test and read them.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace VD2020
{
    [ClassIdentificator(12)]
    [TypeSerializer(typeof(SubClassSerializer<VDSaveItem>))]
    public class VDSaveItem : BaseUniversalSaveItem, IModificatorSaveData
    {
        [ExtendedDataMember("mV")] public int ModificatorValue { get; set; }

        [ExtendedDataMember("prC")] public bool isUserStartEvent = false;

        [ExtendedDataMember("sX2T")] public int StartTime { get; set; }

        [ExtendedDataMember("eX2T")] public int EndTime { get; set; }

        [ExtendedDataMember("lE")] public int levelEvent = 0;

        [ExtendedDataMember("mD")] public int modDelayedDuration;

        [ExtendedDataMember("eri")] public Dictionary<int, UIVDElementState> eliteRewardItems = new Dictionary<int, UIVDElementState>();

        [ExtendedDataMember("dri")] public Dictionary<int, UIVDElementState> defaultRewardItems = new Dictionary<int, UIVDElementState>();

        [ExtendedDataMember("gC")] public int goalCount;

        [ExtendedDataMember("end")] public bool isEventEnd = false;

        [ExtendedDataMember("ff")] public int FUE { get; set; }

        [ExtendedDataMember("eP")] public bool HasElitePass { get; set; }

        /// <summary>
        /// Overwrites the state when the key exists and adds it otherwise, so repeated calls for
        /// one index never throw a duplicate-key error.
        /// </summary>
        public void AddDefaultRewardItem(int key, UIVDElementState status)
        {
            if (defaultRewardItems.ContainsKey(key))
            {
                defaultRewardItems[key] = status;
            }
            else
            {
                defaultRewardItems.Add(key, status);
            }
        }

        public void AddEliteRewardItem(int key, UIVDElementState status)
        {
            if (eliteRewardItems.ContainsKey(key))
            {
                eliteRewardItems[key] = status;
            }
            else
            {
                eliteRewardItems.Add(key, status);
            }
        }

        /// <summary>
        /// Reports only whether a state was recorded for the index, whatever that state is.
        /// </summary>
        public bool IsEliteRewardsHasKey(int key)
        {
            return eliteRewardItems.ContainsKey(key);
        }

        public bool IsDefaultRewardsHasKey(int key)
        {
            return defaultRewardItems.ContainsKey(key);
        }

        public UIVDElementState GetEliteElementStatusByIndex(int index)
        {
            UIVDElementState element = UIVDElementState.Closed;
            eliteRewardItems.TryGetValue(index, out element);
            return element;
        }

        public UIVDElementState GetDefaultElementStatusByIndex(int index)
        {
            UIVDElementState element = UIVDElementState.Closed;
            defaultRewardItems.TryGetValue(index, out element);
            return element;
        }

        /// <summary>
        /// Treats FUE as a bit set and ORs the given flags into it, so existing bits are kept and
        /// adding a flag twice changes nothing; e.g. stored 0b01 with a flag of 0b100 gives 0b101.
        /// </summary>
        public void AddFUEFlags(VDFUEFlags add)
        {
            VDFUEFlags flags = (VDFUEFlags)FUE;
            FUE = (int)(flags | add);
        }
    }
}
