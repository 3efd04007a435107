/*
 * The special events' saves, one SpecialEventSaveItem per event id. GetOrCreateById gives an event's
 * save, adding an empty one the first time; RemoveById forgets an event that has ended.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<SpecialEventsBlock>))]
public class SpecialEventsBlock
{
    [ExtendedDataMember("e")]
    private List<SpecialEventSaveItem> _items = new List<SpecialEventSaveItem>();

    public IEnumerable<SpecialEventSaveItem> Items
    {
        get { return _items; }
    }

    public SpecialEventSaveItem GetById(string id)
    {
        return _items.Find(x => x != null && x.id == id);
    }

    public bool Contains(string id)
    {
        return GetById(id) != null;
    }

    public SpecialEventSaveItem GetOrCreateById(string id)
    {
        var item = GetById(id);
        if (item == null)
        {
            item = new SpecialEventSaveItem(id);
            _items.Add(item);
        }
        return item;
    }

    public void RemoveById(string id)
    {
        _items.RemoveAll(x => x == null || x.id == id);
    }

    public void Clear()
    {
        _items.Clear();
    }
}
