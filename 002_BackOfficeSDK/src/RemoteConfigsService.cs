/*
 * Keeps the current runtime config: Init loads it from local storage, fetches merge server results
 * into it, and each change is saved before the active A/B id and group are reported to BackOffice.
 * A fetched A/B assignment waits in _newAbConfig until ApplyAb makes it active, while a response
 * without the Keep flag clears the active one at once. Reset and import change the same state and
 * follow the same save-then-report order.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
	internal class RemoteConfigsService
	{
		public event Action<ConfigResponse> FetchCompleted;
		
		public bool IsInitialized { get; private set; }

		private string _applicationVersion;
		/// <summary>
		/// Pending A/B assignment from the last fetch without Keep; cleared by ApplyAb and
		/// ImportAb.
		/// </summary>
		private AbConfig _newAbConfig;
		private RuntimeConfig _runtimeConfig;
		private ConfigsLocalStorage _localStorage;
		private ConfigServer _server;

		public void Init(short applicationId, bool isProduction, string applicationVersion)
		{
			if (IsInitialized)
			{
				RemoteConfigsDebug.LogError("Remote Configs has been already initialized");
				return;
			}
			
			_applicationVersion = applicationVersion;
			_localStorage = new ConfigsLocalStorage(isProduction);
			_server = new ConfigServer(
				applicationId,
				isProduction,
				_applicationVersion);

			// Local state is loaded before IsInitialized turns true, so calls that pass the public
			// guard find a runtime config.
			FetchLocalConfigs();
			IsInitialized = true;
			
			// When BackOffice is not ready yet, the A/B report is repeated once it initializes.
			if (!BackOffice.IsInitialized)
			{
				BackOffice.Initialize += OnBackOfficeInitialize;
			}
		}

		public void Fetch(ConfigFilters filters)
		{
			FetchRemoteConfigs(filters);
		}

		public void ResetAll()
		{
			// A null version makes the next request carry VersionUpdated, and both sync counters
			// go back to 0.
			_runtimeConfig.appVersion = null;
			_runtimeConfig.ab = null;
			_runtimeConfig.abSync = 0;
			_runtimeConfig.configs = null;
			_runtimeConfig.configsSync = 0;
			_localStorage.SaveConfig(_runtimeConfig);
			UpdateAnalyticsAbGroup();

			if (RemoteConfigsDebug.IsEnabled())
			{
				RemoteConfigsDebug.LogDebug("Reset All");
			}
		}

		public void ResetAb()
		{
			_runtimeConfig.ab = null;
			_runtimeConfig.abSync = 0;
			_localStorage.SaveConfig(_runtimeConfig);
			UpdateAnalyticsAbGroup();

			if (RemoteConfigsDebug.IsEnabled())
			{
				RemoteConfigsDebug.LogDebug("Reset A/B");
			}
		}

		public void ApplyAb()
		{
			// Does nothing when no assignment is pending.
			if (_newAbConfig != null)
			{
				_runtimeConfig.ab = _newAbConfig;
				_newAbConfig = null;
				_localStorage.SaveConfig(_runtimeConfig);
				UpdateAnalyticsAbGroup();
				
				if (RemoteConfigsDebug.IsEnabled())
				{
					string message =
						$"Apply new A/B\nab = {JsonConvert.SerializeObject(_runtimeConfig.ab.data)}";
					RemoteConfigsDebug.LogDebug(message);
				}
			}
		}

		public RuntimeConfig GetRuntimeConfig()
		{
			return _runtimeConfig;
		}

		public string ExportAb()
		{
			AbData abData = _runtimeConfig.ab != null ? _runtimeConfig.ab.data : null;
			AbExportData exportData = new AbExportData
			{
				ab = abData,
				abSync = _runtimeConfig.abSync
			};
			return JsonConvert.SerializeObject(exportData);
		}

		public bool ImportAb(string abString)
		{
			try
			{
				if (RemoteConfigsDebug.IsEnabled())
				{
					RemoteConfigsDebug.LogDebug($"Import Ab\nab= {abString}");
				}
				
				AbExportData data = JsonConvert.DeserializeObject<AbExportData>(abString);
				// A null ab in the string clears the active assignment; any pending one is
				// discarded.
				AbConfig abConfig = CreateAbConfig(data.ab);

				_runtimeConfig.abSync = data.abSync;
				_runtimeConfig.ab = abConfig;
				_newAbConfig = null;
				_localStorage.SaveConfig(_runtimeConfig);
				UpdateAnalyticsAbGroup();
				return true;
			}
			catch (Exception e)
			{
				if (RemoteConfigsDebug.IsEnabled())
				{
					RemoteConfigsDebug.LogError($"Import Ab\nerror = {e.Message}");
				}
			}

			return false;
		}

		private void OnBackOfficeInitialize(bool success)
		{
			UpdateAnalyticsAbGroup();
		}
		
		private void FetchLocalConfigs()
		{
			_runtimeConfig = _localStorage.CreateRuntimeConfig();
			UpdateAnalyticsAbGroup();
		}

		private void FetchRemoteConfigs(ConfigFilters filterParams)
		{
			IServerRequest<FetchConfigsResponseData> request =
				_server.FetchConfigs(_runtimeConfig, filterParams);
			request.Send().Done(OnFetchRemoteConfigs);
		}

		private void OnFetchRemoteConfigs(ServerResponse<FetchConfigsResponseData> response)
		{
			if (!response.isError)
			{
				FetchConfigsResponseData data = response.data;
				_runtimeConfig.appVersion = _applicationVersion;
				_runtimeConfig.abSync = data.abSync;
				_runtimeConfig.configsSync = data.configsSync;
				AddNewConfigs(data.newConfigs);
				// Without Keep the received assignment only becomes pending and the active one is
				// cleared, so analytics see 0, 0 until ApplyAb; with Keep both stay as they were.
				if (!data.flags.IsKeep())
				{
					_newAbConfig = CreateAbConfig(data.ab);
					_runtimeConfig.ab = null;
				}
				_localStorage.SaveConfig(_runtimeConfig);
				UpdateAnalyticsAbGroup();
			}

			// Listeners hear about failures too, with success false and flags None; on success
			// newAbConfig is whatever is pending, possibly from an earlier fetch.
			if (FetchCompleted != null)
			{
				ConfigResponse result = new ConfigResponse
				{
					success = !response.isError,
					newAbConfig = response.isError ? null : _newAbConfig,
					flags = response.isError ? ConfigResponseFlags.None : response.data.flags
				};
				FetchCompleted(result);
			}
		}

		/// <summary>
		/// A missing stored dictionary takes the received one as it is; otherwise each received key
		/// overwrites or adds, and keys not received are kept, e.g. {a:1,b:2} with {b:3,c:4}
		/// becomes {a:1,b:3,c:4}.
		/// </summary>
		private void AddNewConfigs(Dictionary<string, JToken> newConfigs)
		{
			if (_runtimeConfig.configs == null)
			{
				_runtimeConfig.configs = newConfigs;
			}
			else
			{
				foreach (KeyValuePair<string, JToken> update in newConfigs)
				{
					if (_runtimeConfig.configs.ContainsKey(update.Key))
					{
						_runtimeConfig.configs[update.Key] = update.Value;
					}
					else
					{
						_runtimeConfig.configs.Add(update.Key, update.Value);
					}
				}
			}
		}

		private AbConfig CreateAbConfig(AbData data)
		{
			return data != null ? new AbConfig(data) : null;
		}

		private void UpdateAnalyticsAbGroup()
		{
			if (_runtimeConfig.ab != null)
			{
				BackOffice.SetAbInfo(
					_runtimeConfig.ab.data.id,
					_runtimeConfig.ab.data.groupId);
			}
			else
			{
				BackOffice.SetAbInfo(0, 0);
			}
		}
	}
}
