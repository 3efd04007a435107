/*
 * Key-value preset data with two stores: plain Unity objects, and functions that produce an object
 * from a given GameObject. Each store is read by its own typed getter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UIPresets
{
	public class PresetDataCollection : IPresetDataCollection
	{
		private Dictionary<string, UnityEngine.Object> _dict = new Dictionary<string, UnityEngine.Object>();
		private Dictionary<string, Func<GameObject, UnityEngine.Object>> _dictForGameobjects = new Dictionary<string, Func<GameObject, UnityEngine.Object>>();

		public void Add(string key, UnityEngine.Object uo)
		{
			// Dictionary.Add throws on a duplicate key, so each key can be added only once per
			// store.
			_dict.Add(key, uo);
		}

		public void Add(string key, Func<GameObject, UnityEngine.Object> f)
		{
			_dictForGameobjects.Add(key, f);
		}

		public T GetUnityObject<T>(string key) where T : UnityEngine.Object
		{
			if (!_dict.TryGetValue(key, out UnityEngine.Object uo))
				return null;

			// A missing key and an object that is not of type T both yield null.
			return uo as T;
		}

		public T GetUnityObjectForGameObject<T>(string key, GameObject gameObject) where T : UnityEngine.Object
		{
			if (!_dictForGameobjects.TryGetValue(key, out Func<GameObject, UnityEngine.Object> f) || f == null)
				return null;

			return f.Invoke(gameObject) as T;
		}
	}
}
