/*
 * The settings of one meta scene (the garden, the island): its id (the scene's name), the prefix of its
 * location bundles, the quest book of its story (an XML asset of a bundle), the database of the
 * passers who walk through it and its animals (AnimalsController).
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Meta
{
	public class SceneSettingsSO : ScriptableObject
	{
		public string sceneId;

		public string bundlesPrefix;

		public AssetBundleObject<TextAsset> questsXml;

		public AssetBundleScriptableObject passerDatabase;

		public List<AnimalData> animals;
	}
}
