/*
 * The magic box's collection: one CollectionItemSave per item, found by its save id.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(MagicBoxBlockSerializer))]
public class CollectionBlock
{
    [ExtendedDataMember("i")]
    public List<CollectionItemSave> Items { get; set; }

    public CollectionBlock()
    {
        Items = new List<CollectionItemSave>();
    }

    public CollectionItemSave GetOrCreate(int saveId)
    {
        var item = Items.Find(x => x != null && x.SaveId == saveId);
        if (item == null)
        {
            item = new CollectionItemSave { SaveId = saveId };
            Items.Add(item);
        }
        return item;
    }
}
