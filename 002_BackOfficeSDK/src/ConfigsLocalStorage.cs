/*
 * Persists the remote-config state as encrypted JSON in a file under persistentDataPath, with
 * separate files for production and test. The constructor reads the file at once; when it is
 * absent, older PlayerPrefs values are migrated and deleted, the folder is created and a new file
 * is written. CreateRuntimeConfig and SaveConfig copy fields between the stored record and a
 * RuntimeConfig, and each save rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BackOfficeSDK
{
	internal class ConfigsLocalStorage
	{
		private const string PROD_FILE_NAME = "dorbero/config.data";
		private const string TEST_FILE_NAME = "dorbero/config-test.data";
		
		private readonly AesEncryptor _encryptor = new AesEncryptor("AES_KEY_16_CHARS");
		private readonly string _filePath;

		private ConfigsLocalData _localData;

		public ConfigsLocalStorage(bool isProduction)
		{
			_filePath = Path.Combine(
				Application.persistentDataPath,
				isProduction ? PROD_FILE_NAME : TEST_FILE_NAME);
			ReadLocalData();
		}

		public RuntimeConfig CreateRuntimeConfig()
		{
			// The stored AbData is wrapped in a new AbConfig only when present; SaveConfig stores
			// back just the wrapped data.
			return new RuntimeConfig
			{
				appVersion = _localData.appVersion,
				ab = _localData.ab != null ? new AbConfig(_localData.ab) : null,
				abSync = _localData.abSync,
				configs = _localData.configs,
				configsSync = _localData.configsSync
			};
		}

		public void SaveConfig(RuntimeConfig runtimeConfig)
		{
			_localData.appVersion = runtimeConfig.appVersion;
			_localData.ab = runtimeConfig.ab != null ? runtimeConfig.ab.data : null;
			_localData.abSync = runtimeConfig.abSync;
			_localData.configs = runtimeConfig.configs;
			_localData.configsSync = runtimeConfig.configsSync;
			WriteLocalData();
		}

		private void ReadLocalData()
		{
			if (File.Exists(_filePath))
			{
				try
				{
					byte[] encryptedData = File.ReadAllBytes(_filePath);
					string encodedData = _encryptor.Decrypt(encryptedData);
					RemoteConfigsDebug.LogDebug("Read Local Data: " + encodedData);
					_localData = JsonConvert.DeserializeObject<ConfigsLocalData>(encodedData);
				}
				catch (Exception e)
				{
					// A decrypt or parse failure is only logged: the file stays as it is and the
					// record keeps its previous values until the next save.
					RemoteConfigsDebug.LogError(
						$"Cann't parse RemoteConfigs locald data. {e.Message}");
				}
			}
			else
			{
				// Migration runs before the write so the migrated values end up in the new file.
				MigrateFromPlayerPrefs();
				CreateLocalDirectory();
				WriteLocalData();
			}
		}

		private void WriteLocalData()
		{
			string dataString = JsonConvert.SerializeObject(_localData);
			byte[] encryptedData = _encryptor.Encrypt(dataString);
			File.WriteAllBytes(_filePath, encryptedData);
		}

		private void MigrateFromPlayerPrefs()
		{
			_localData.ab = ReadAndDeletePlayerPrefs<AbData>("remote_configs_ab");
			_localData.abSync = ReadAndDeletePlayerPrefs<ulong>("remote_configs_sync");
			_localData.configs =
				ReadAndDeletePlayerPrefs<Dictionary<string, JToken>>("remote_configs");
		}

		private void CreateLocalDirectory()
		{
			string dirPath = Path.GetDirectoryName(_filePath);
			if (!Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}
		}

		private T ReadAndDeletePlayerPrefs<T>(string key)
		{
			T playerPrefsValue = ReadPlayerPrefs<T>(key);
			// The key is deleted even when its value failed to parse, so a bad value is not read
			// again.
			PlayerPrefs.DeleteKey(key);
			return playerPrefsValue;
		}

		private T ReadPlayerPrefs<T>(string key)
		{
			string playerPrefsValue = PlayerPrefs.GetString(key, null);
			if (playerPrefsValue != null)
			{
				try
				{
					return JsonConvert.DeserializeObject<T>(playerPrefsValue);
				}
				catch
				{
					Debug.LogErrorFormat("Cann't parse value {0}", key);
				}
			}

			// A missing or unparsable key yields null for reference types and 0 for the sync
			// counter.
			return default(T);
		}
	}
}
