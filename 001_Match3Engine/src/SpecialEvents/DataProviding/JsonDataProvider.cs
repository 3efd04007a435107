/*
 * Lazily typed view of one stored JSON string. UpdateData writes through the storage and marks the
 * cache stale. The next GetData deserializes once with the activator and reuses the result.
 */
namespace SpecialEvents.DataProviding
{
    public class JsonDataProvider<T>
    {
        private readonly IDataStorage _storage;
        private readonly ICustomDataActivator _activator;

        private T _data;
        private bool _isOutdated;

        public JsonDataProvider(IDataStorage storage, ICustomDataActivator activator)
        {
            _isOutdated = true;
            _storage = storage;
            _activator = activator;
        }

        public void UpdateData(string data)
        {
            _storage.SetData(data);
            _isOutdated = true;
        }

        public T GetData()
        {
            if (_isOutdated)
            {
                // The flag is cleared before the existence check, so when nothing is stored or
                // parsing fails, the previous value is returned until UpdateData runs again;
                // initially that value is default(T).
                _isOutdated = false;
                if (_storage.IsDataExists())
                {
                    _data = _activator.Deserialize<T>(_storage.GetData());
                }
            }

            return _data;
        }

        public string GetRawData()
        {
            return _storage.GetData();
        }
    }
}
