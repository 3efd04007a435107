/*
 * One special event's save, kept by id in SpecialEventsBlock: whether it was started and launched,
 * its end time, its parts' flags (PartsFlags), progress and whether the last reward was received,
 * the rewards received, numbered values by SpecialEventSaveKey, and the event's own save
 * (universalSave, one of BaseUniversalSaveItem's classes).
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<SpecialEventSaveItem>))]
public class SpecialEventSaveItem
{
    [ExtendedDataMember("i")]
    public string id;

    [ExtendedDataMember("s", DataMemberSerializationOptions.Compact)]
    public bool isStarted;

    [ExtendedDataMember("l", DataMemberSerializationOptions.Compact)]
    public bool isLaunched;

    [ExtendedDataMember("et", DataMemberSerializationOptions.Compact)]
    public int EndTime;

    [ExtendedDataMember("pf", DataMemberSerializationOptions.Compact)]
    public int PartFlags;

    [ExtendedDataMember("p", DataMemberSerializationOptions.Compact)]
    public int progress;

    [ExtendedDataMember("rr", DataMemberSerializationOptions.Compact)]
    public bool rewardReceived;

    [ExtendedDataMember("r", DataMemberSerializationOptions.Compact)]
    public List<int> rewards = new List<int>();

    [ExtendedDataMember("v", DataMemberSerializationOptions.Compact)]
    public List<SpecialEventSavePair> values = new List<SpecialEventSavePair>();

    [ExtendedDataMember("u", DataMemberSerializationOptions.OmitIfNull)]
    public BaseUniversalSaveItem universalSave;

    public SpecialEventSaveItem()
    {
    }

    public SpecialEventSaveItem(string eventId)
    {
        id = eventId;
    }

    public int GetValue(SpecialEventSaveKey key)
    {
        var pair = values.Find(x => x.Key == (int)key);
        return pair == null ? 0 : pair.Value;
    }

    public void SetValue(SpecialEventSaveKey key, int value)
    {
        var pair = values.Find(x => x.Key == (int)key);
        if (pair == null)
        {
            pair = new SpecialEventSavePair { KeyCode = key };
            values.Add(pair);
        }
        pair.Value = value;
    }

    public void SetPartFlags(PartsFlags flags, bool value)
    {
        if (value)
            PartFlags |= (int)flags;
        else
            PartFlags &= ~(int)flags;
    }

    public bool CheckPartFlags(PartsFlags flags)
    {
        return (PartFlags & (int)flags) == (int)flags;
    }
}
