/// <summary>
/// Caches an event's custom data. UpdateData writes the raw JSON under the item's id in PlayerPrefs
/// and marks the cache stale. The next GetData call then deserializes it once.
/// </summary>
public class EventCustomDataProvider<T>
{
    private readonly EventItem _item;
    private readonly ICustomDataStorage _dataStorage;
    private readonly ICustomDataActivator _dataActivator;
    private T _data;
    private bool _isOutdated = true;

    public EventCustomDataProvider(EventItem item)
    {
        _item = item;
        _dataStorage = new EventCustomDataStorage();
        _dataActivator = new EventCustomDataActivator(item);
    } 
    
    public void UpdateData(SpecialEventDTO dto)
    {
        _dataStorage.SetData(_item.id, dto.customData);
        _isOutdated = true;
    }

    public T GetData()
    {
        if (_isOutdated)
        {
            // The flag is cleared before the existence check, so when nothing is stored or parsing
            // fails, the old value is returned until the next UpdateData.
            _isOutdated = false;
            if (_dataStorage.IsDataExists(_item.id))
            {
                _data = _dataActivator.Deserialize<T>(_dataStorage.GetData(_item.id));
            }
        }
        return _data;
    }

    public string GetRawData()
    {
        return _dataStorage.GetData(_item.id);
    }
}
