/*
 * The player's A/B test: its data from the config server, the group sent back with each fetch, and
 * the test's values, which take the place of the default configs.
 */
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
    internal class AbConfig : IAbConfig
    {
        public readonly AbData data;

        public AbConfig(AbData data)
        {
            this.data = data;
        }

        public int GetGroupId()
        {
            return data.groupId;
        }

        public bool TryParseData<T>(string key, out T result)
        {
            JToken value;
            if (data.values != null && data.values.TryGetValue(key, out value))
            {
                try
                {
                    result = value.ToObject<T>();
                    return true;
                }
                catch {}
            }

            result = default(T);
            return false;
        }
    }
}
