/*
 * The rewarded ads watched, per ad location: each location counts its views within a window of
 * `interval` seconds that starts at the first view after the last window ended. GetDayViews gives
 * the views in the current window (0 once it has ended), GetTimeLeft the seconds until it ends.
 * OnSerialize/OnDeserialize move the table to and from the saved list (AdsHistorySerializer).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;
using WSocket;

[TypeSerializer(typeof(AdsHistorySerializer))]
public class AdsHistory
{
    private readonly Dictionary<AdLocation, AdsHistoryItem> _items = new Dictionary<AdLocation, AdsHistoryItem>();

    [ExtendedDataMember("i", DataMemberSerializationOptions.OmitIfNull)]
    private List<AdsHistoryItem> ItemsContainer { get; set; }

    public void AddView(AdLocation location, int interval)
    {
        var now = DateTimeUtils.GetCurrentTime();
        var item = GetItem(location);
        if (item.WindowStart <= 0 || now >= item.WindowStart + interval)
        {
            item.WindowStart = now;
            item.Views = 0;
        }
        item.Views++;
        item.LastViewTime = now;
    }

    public int GetDayViews(AdLocation location, int interval)
    {
        AdsHistoryItem item;
        if (!_items.TryGetValue(location, out item))
            return 0;
        return DateTimeUtils.GetCurrentTime() >= item.WindowStart + interval ? 0 : item.Views;
    }

    public int GetTimeLeft(AdLocation location, int interval)
    {
        AdsHistoryItem item;
        if (!_items.TryGetValue(location, out item))
            return 0;
        return Math.Max(0, item.WindowStart + interval - DateTimeUtils.GetCurrentTime());
    }

    public void OnSerialize()
    {
        ItemsContainer = _items.Values.ToList();
    }

    public void OnDeserialize()
    {
        _items.Clear();
        foreach (var item in ItemsContainer ?? new List<AdsHistoryItem>())
        {
            if (item != null)
                _items[item.Location] = item;
        }
    }

    private AdsHistoryItem GetItem(AdLocation location)
    {
        AdsHistoryItem item;
        if (!_items.TryGetValue(location, out item))
        {
            item = new AdsHistoryItem { Location = location };
            _items.Add(location, item);
        }
        return item;
    }
}

[TypeSerializer(typeof(AdsHistoryItemSerializer))]
public class AdsHistoryItem
{
    [ExtendedDataMember("l", typeof(int))]
    public AdLocation Location { get; set; }

    [ExtendedDataMember("v")]
    public int Views { get; set; }

    [ExtendedDataMember("ws")]
    public int WindowStart { get; set; }

    [ExtendedDataMember("lv", DataMemberSerializationOptions.Compact)]
    public int LastViewTime { get; set; }
}
