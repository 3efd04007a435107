/*
 * Snapshot of remote-config state; a lookup tries the active A/B values first, then the default
 * configs, converting the JSON token to T and falling back to the default value.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
	internal struct RuntimeConfig
	{
		public string appVersion;
		public AbConfig ab;
		public ulong abSync;
		public Dictionary<string, JToken> configs;
		public ulong configsSync;

		public T ParseConfig<T>(string key, T defaultValue = default(T))
		{
			T result;
			if (TryParseConfig(key, out result))
			{
				return result;
			}

			return defaultValue;
		}

		public bool TryParseConfig<T>(string key, out T result)
		{
			if (ab != null && ab.TryParseData(key, out result))
			{
				return true;
			}

			return TryParseDefaultConfig(key, out result);
		}

		/// <summary>
		/// A failed conversion is swallowed and treated as a missing key.
		/// </summary>
		private bool TryParseDefaultConfig<T>(string key, out T result)
		{
			if (configs != null && configs.ContainsKey(key))
			{
				try
				{
					var config = configs[key];
					result = config.ToObject<T>();
					return true;
				}
				catch {}
			}

			result = default(T);
			return false;
		}
	}
}
