/*
 * The data of a UI preset: its Unity objects by key (the content prefab, sprites...), and the objects
 * that a key finds in a given object of the loaded content (its close button, its title text...).
 */
using UnityEngine;

namespace UIPresets
{
	public interface IPresetDataCollection
	{
		T GetUnityObject<T>(string key) where T : Object;

		T GetUnityObjectForGameObject<T>(string key, GameObject gameObject) where T : Object;
	}
}
