/*
 * The meta scene the game is in (the active scene's name), its location bundles' prefix and the settings
 * of the meta scenes, read once from the ScenesSettingsContainer asset under Resources.
 */
using Assets.Scripts.Meta;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameManager
{
	public static class SceneModule
	{
		private const string SETTINGS_CONTAINER_PATH = "ScenesSettingsContainer";

		private static ScenesSettingsContainer _settingsContainer;

		public static ScenesSettingsContainer settingsContainer
		{
			get
			{
				if (_settingsContainer == null)
				{
					_settingsContainer = Resources.Load<ScenesSettingsContainer>(SETTINGS_CONTAINER_PATH);
				}
				return _settingsContainer;
			}
		}

		public static string CurrentScene
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		/// <summary>
		/// The prefix of the location bundles of the meta scene the game is in (the island's "island_");
		/// empty in a scene that has none.
		/// </summary>
		public static string GetCurrentSceneBundlePrefix()
		{
			SceneSettingsSO settings = CurrentSettings;
			return settings != null ? settings.bundlesPrefix : string.Empty;
		}

		/// <summary>
		/// The settings of the meta scene the game is in; null in a scene that has none.
		/// </summary>
		public static SceneSettingsSO CurrentSettings
		{
			get { return settingsContainer != null ? settingsContainer.GetSettings(CurrentScene) : null; }
		}
	}
}
