/*
 * Builds the unsent POST request that fetches configs, aimed at the BACKOFFICE_URL environment
 * variable when set, else the production or test URL. The filter map is extended with the app id,
 * sync counters, version, platform, request flags and the current A/B group.
 */
using System.Collections.Generic;

namespace BackOfficeSDK
{
	internal class ConfigServer
	{
		private readonly string _baseUrl;
		private readonly short _applicationId;
		private readonly string _applicationVersion;

		public ConfigServer(short applicationId, bool isProduction, string applicationVersion)
		{
			_applicationId = applicationId;
			_baseUrl = System.Environment.GetEnvironmentVariable("BACKOFFICE_URL") ?? (isProduction
				? RemoteConfigsConstants.PROD_SERVER_URL
				: RemoteConfigsConstants.TEST_SERVER_URL);
			_applicationVersion = applicationVersion;
		}

		public IServerRequest<FetchConfigsResponseData> FetchConfigs(
			RuntimeConfig runtimeConfig,
			ConfigFilters filterParams)
		{
			Dictionary<string, object> serverParams = filterParams.map;
			serverParams.Add("#", _applicationId);
			serverParams.Add("$", runtimeConfig.abSync);
			serverParams.Add("c", runtimeConfig.configsSync);
			serverParams.Add("v", _applicationVersion);
			serverParams.Add("p", BackOffice.GetPlatformId());
			ConfigRequestFlags requestFlags = GetRequestFlags(runtimeConfig);
			serverParams.Add("f", requestFlags);
			// Any ab entry from the filters is dropped, so ab is sent only when an A/B config is
			// active.
			serverParams.Remove("ab");
			if (runtimeConfig.ab != null)
			{
				serverParams.Add("ab", runtimeConfig.ab.GetGroupId());
			}
			
			string userAgent = RemoteConfigsConstants.GetUserAgentString();
			var request = new ServerPostRequest<Dictionary<string, object>, FetchConfigsResponseData>(
				_baseUrl, serverParams, userAgent, RemoteConfigsDebug.currentLogger);
			return request;
		}

		private ConfigRequestFlags GetRequestFlags(RuntimeConfig runtimeConfig)
		{
			ConfigRequestFlags requestFlags = ConfigRequestFlags.None;
			// A stored version that differs sets VersionUpdated, including null after a reset; for
			// example stored "1.0" against "1.1" gives VersionUpdated, while equal strings give
			// None.
			if (!_applicationVersion.Equals(runtimeConfig.appVersion))
			{
				requestFlags |= ConfigRequestFlags.VersionUpdated;
			}

			return requestFlags;
		}
	}
}
