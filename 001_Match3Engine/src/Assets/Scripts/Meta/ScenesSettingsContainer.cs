/*
 * The settings of every meta scene, found by the scene's id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Meta
{
	public class ScenesSettingsContainer : ScriptableObject
	{
		public List<SceneSettingsSO> scenes = new List<SceneSettingsSO>();

		public SceneSettingsSO GetSettings(string sceneId)
		{
			return scenes.Find(x => x != null && x.sceneId == sceneId);
		}
	}
}
