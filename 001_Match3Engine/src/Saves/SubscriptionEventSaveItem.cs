/*
 * A subscription event's save (class id 4): one saved part per event part, found by the part's id.
 * A part's class is kept with it (SubscriptionSavePart's own subclasses, by class id), so a
 * BoostFreeMovesSavePart reads back as one.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[ClassIdentificator(4)]
[TypeSerializer(typeof(SubClassSerializer<SubscriptionEventSaveItem>))]
public class SubscriptionEventSaveItem : BaseUniversalSaveItem
{
    [ExtendedDataMember("ps")]
    public List<SubscriptionSavePart> partSavelist { get; set; }

    public SubscriptionEventSaveItem()
    {
        partSavelist = new List<SubscriptionSavePart>();
    }

    // The saved part of that id, if it is a T; else null.
    public T GetData<T>(string id) where T : SubscriptionSavePart
    {
        foreach (var part in partSavelist)
        {
            if (part != null && part.id == id && part is T)
                return (T)part;
        }
        return null;
    }

    [SubClass(typeof(BoostFreeMovesSavePart))]
    [TypeSerializer(typeof(SubClassSerializer<SubscriptionSavePart>))]
    public class SubscriptionSavePart
    {
        [ExtendedDataMember("id", serializationOptions: DataMemberSerializationOptions.AggregateMember)]
        public string id;
    }

    [ClassIdentificator(1)]
    [TypeSerializer(typeof(SubClassSerializer<BoostFreeMovesSavePart>))]
    public class BoostFreeMovesSavePart : SubscriptionSavePart
    {
        [ExtendedDataMember("lut")]
        public int lastUseTime;
    }
}
