/*
 * Reads and writes one string in PlayerPrefs under the key fixed at construction, so each instance
 * owns a single slot. GetData on an absent key returns an empty string.
 */
using UnityEngine;

namespace SpecialEvents.DataProviding
{
    public class DataStorage : IDataStorage
    {
        private readonly string _dataKey;
        
        public DataStorage(string dataKey)
        {
            _dataKey = dataKey;
        }

        public bool IsDataExists()
        {
            return PlayerPrefs.HasKey(_dataKey);
        }

        public string GetData()
        {
            return PlayerPrefs.GetString(_dataKey);
        }

        public void SetData(string data)
        {
            PlayerPrefs.SetString(_dataKey, data);
        }
    }
}
