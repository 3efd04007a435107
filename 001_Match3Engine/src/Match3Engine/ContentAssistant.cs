/*
 * Holds prefabs from the serialized cItems list, keyed by object name, and hands out instantiated
 * copies of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Match3Engine
{
	public class ContentAssistant : MonoSingleton<ContentAssistant>
	{
		[Serializable]
		public struct ContentAssistantItem
		{
			public GameObject item;
			public string category;
		}

		public List<ContentAssistantItem> cItems;

		#region LifeCycle

		Dictionary<string, GameObject> content = new Dictionary<string, GameObject>();
		private Transform front = null;
		private Transform quarantine = null;

		private GameObject zObj;
// ReSharper disable once UnusedMember.Local
		private void OnEnable()
		{
			// Clearing first lets the map be rebuilt on every enable. Two items with the same name
			// make Add throw.
			content.Clear();
			foreach (var cItem in cItems)
				content.Add(cItem.item.name, cItem.item);
			MonoSingleton<AudioAssistant>.Instance.LoadTilesSounds();
		}

		#endregion

		#region API

		public bool HasItem(string key)
		{
			return content.ContainsKey(key);
		}

		public T GetItem<T>(string key) where T : Component
		{
			return Instantiate<T>(content[key].GetComponent<T>());
		}

		public T GetItem<T>(string key, Vector3 position) where T : Component
		{
			// An unknown key yields a new empty object carrying a component of type T. The other
			// overload needs the key to exist.
			zObj = content.ContainsKey(key) ? Instantiate(content[key]) as GameObject : new GameObject(key, typeof(T));
			zObj.transform.position = position;
			return zObj.GetComponent<T>();
		}

		#endregion
	}
}
