/*
 * An inspector list mapping names to child objects, which preset components query to find what to
 * bind.
 */
using System;
using System.Linq;
using UnityEngine;

namespace UIPresets
{
	[Serializable]
	public class ChildInfo
	{
		public string name;
		public GameObject gameObject;
	}

	public class PresetChildInfo : MonoBehaviour
	{
		[SerializeField] private ChildInfo[] _gameObjects;

		public GameObject GetChildByName(string name)
		{
			// The first entry with an exactly matching name wins; an unknown name yields null.
			var c = _gameObjects.FirstOrDefault(x => x.name.Equals(name));

			return c == null ? null : c.gameObject;
		}
	}
}
