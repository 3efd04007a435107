/*
 * Stores string values by key as one JSON object in the iOS keychain. The object is loaded on the
 * first read or write and then cached in memory.
 */
using System;
using UnityEngine;

public class IOSKeyChainStorage
{
	private SimpleJSON.JSONClass _cachedData;

	public string GetData(string key)
	{
		if (_cachedData == null)
		{
			_cachedData = GetAllData();
		}
		return _cachedData[key];
	}

	public void SetData(string key, string data)
	{
		if (_cachedData == null)
		{
			_cachedData = GetAllData();
		}
		// A write happens only when the value changed. data must not be null here, because Equals
		// is called on it.
		if (!data.Equals(_cachedData[key]))
		{
			_cachedData[key] = data;
			// Every change writes the whole object back under the keychainKey from the general
			// settings.
			SaveAllData();
		}
	}

	public void RemoveAllData()
	{
		// Dropping the cache makes the next access reload from the keychain.
		_cachedData = null;
		KeyChainBinding.DeleteKeyChainData();
	}

	private SimpleJSON.JSONClass GetAllData()
	{
		SimpleJSON.JSONClass jSONClass = new SimpleJSON.JSONClass();
		KeyChainBinding.GetKeyChainData(out var key, out var data);
		Debug.LogFormat("appKey = {0}, hasData = {1}", new object[2] { key, data != null });
		if (key != null)
		{
			// If parsing fails, the error is logged and the empty object is returned.
			try
			{
				SimpleJSON.JSONNode jSONNode = SimpleJSON.JSONNode.Parse(data);
				jSONClass = jSONNode.AsObject;
			}
			catch (Exception ex)
			{
				Debug.LogError("Cant parse keychain json! " + ex.Message);
			}
		}
		return jSONClass;
	}

	private void SaveAllData()
	{
		KeyChainBinding.SetKeyChainData(ResourceManager.GetGeneralSettings().keyChainKey, _cachedData.ToString());
	}
}
