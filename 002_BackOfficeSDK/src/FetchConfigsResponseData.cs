/*
 * Response body of a config fetch: A/B and config sync counters, response flags, an optional new
 * A/B assignment and changed config values, under short JSON keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
	[JsonObject(MemberSerialization.OptIn)]
	internal class FetchConfigsResponseData
	{
		[JsonProperty(PropertyName = RemoteConfigsConstants.DEFAULT_CONFIG_KEY)]
		public ulong abSync;
		[JsonProperty(PropertyName = "f")]
		public ConfigResponseFlags flags;
		[JsonProperty(PropertyName = "ab")]
		public AbData ab;
		[JsonProperty(PropertyName = "c")]
		public ulong configsSync;
		[JsonProperty(PropertyName = "configs")]
		public Dictionary<string, JToken> newConfigs;
	}
}
