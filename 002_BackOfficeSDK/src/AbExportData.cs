/*
 * The player's A/B test and its sync mark, as RemoteConfigs.ExportAb writes it and ImportAb reads it.
 */
using Newtonsoft.Json;

namespace BackOfficeSDK
{
    [JsonObject(MemberSerialization.OptIn)]
    internal class AbExportData
    {
        [JsonProperty(PropertyName = "ab")]
        public AbData ab;
        [JsonProperty(PropertyName = "sync")]
        public ulong abSync;
    }
}
