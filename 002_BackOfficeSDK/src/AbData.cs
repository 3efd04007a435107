/*
 * One A/B assignment as stored and sent, mapped from short JSON keys; opt-in serialization means
 * only the attributed fields below are read or written.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
	[JsonObject(MemberSerialization.OptIn)]
	internal class AbData
	{
		[JsonProperty(PropertyName = "id")]
		public int id;
		[JsonProperty(PropertyName = "key")]
		public string key;
		[JsonProperty(PropertyName = "gid")]
		public int groupId;
		[JsonProperty(PropertyName = "g")]
		public char characterGroupId;
		[JsonProperty(PropertyName = "u")]
		public int endUnixTime;
		[JsonProperty(PropertyName = "v")]
		public Dictionary<string, JToken> values;
	}
}
