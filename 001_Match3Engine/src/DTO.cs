/*
 * Binds save-item types to ExtendedSaveItemSerializer. Most bindings add nothing to the base
 * behaviour. The daily challenge history serializer runs the item's hooks around the base read and
 * write.
 */
using System.Collections.Generic;
using Facebook.Unity;
using GameDevWare.Serialization;
using GameDevWare.Serialization.Serializers;
using System;
using System.Linq;
using System.Reflection;

public class MyGardenSaveItemSerializer : ExtendedSaveItemSerializer<MyGardenSaveItem>
{ 

}

public class CharacterSaveItemSerializer : ExtendedSaveItemSerializer<CharacterSaveItem>
{
}

public class CollectionItemSaveSerializer : ExtendedSaveItemSerializer<CollectionItemSave>
{
   
}

public class MagicBoxBlockSerializer : ExtendedSaveItemSerializer<CollectionBlock>
{
}

public class DCHistorySerializer : ExtendedSaveItemSerializer<DailyChallengeHistory>
{
    public override object Deserialize(IJsonReader reader)
    {
        // The hook runs only when the base result really is a DailyChallengeHistory. A result of
        // any other type comes back as null.
        var item = base.Deserialize(reader) as DailyChallengeHistory;
        if (item != null)
        {
            item.OnDeserialize();
        }
        return item;
    }

    public override void Serialize(IJsonWriter writer, object value)
    {
        var item = value as DailyChallengeHistory;
        if (item != null)
        {
            // The hook runs before the base write, so any state it prepares is included in the
            // output.
            item.OnSerialize();
        }
        base.Serialize(writer, value);
    }
}

public class HistoricalPhotoSaveItemSerializer : ExtendedSaveItemSerializer<HistoricalPhotoSaveItem>
{ 
    public override object Deserialize(IJsonReader reader)
    {
        // The "as" cast turns a result that isn't a HistoricalPhotoSaveItem into null.
        var item = base.Deserialize(reader) as HistoricalPhotoSaveItem;
        return item;
    }
}

public class CharacterSkinSaveItemSerialzer : ExtendedSaveItemSerializer<CharacterSkinSaveItem>
{

}

public class DailyChallengeHistoryItemSerializer : ExtendedSaveItemSerializer<DailyChallengeHistoryItem>
{

}

public class IAPHistoryItemSerializer : ExtendedSaveItemSerializer<IAPHistoryItem>
{

}
