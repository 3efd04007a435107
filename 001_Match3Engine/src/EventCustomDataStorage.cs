/*
 * Keeps custom data strings in PlayerPrefs under the caller's key; a missing key reads as an empty
 * string.
 */
using UnityEngine;

public class EventCustomDataStorage : ICustomDataStorage
{
    public void SetData(string key, string data)
    {
        PlayerPrefs.SetString(key, data);
    }

    public bool IsDataExists(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    
    public string GetData(string key)
    {
        return PlayerPrefs.GetString(key);
    }
}
