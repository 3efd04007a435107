/*
 * Plain objects come from Add. Per-GameObject lookups ignore the stored entries and instead search
 * the given object's children, using the key as a name or path.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UIPresets
{
	public class PresetDataDynamicCollection : IPresetDataCollection
	{
		private Dictionary<string, UnityEngine.Object> _dict = new Dictionary<string, UnityEngine.Object>();

		public void Add(string key, UnityEngine.Object uo)
		{
			_dict.Add(key, uo);
		}

		public T GetUnityObject<T>(string key) where T : UnityEngine.Object
		{
			if (!_dict.TryGetValue(key, out UnityEngine.Object uo))
				return null;

			return uo as T;
		}

		public T GetUnityObjectForGameObject<T>(string key, GameObject gameObject) where T : UnityEngine.Object
		{
			var t = gameObject.transform.Find(key);
			// GameObject is not a Component, so this case returns the child itself instead of
			// calling GetComponent.
			if (typeof(T) == typeof(GameObject))
			{
				return t != null ? t.gameObject as T : null;
			}
			else
			{
				return t != null ? t.GetComponent<T>() : null;
			}
		}
	}
}
