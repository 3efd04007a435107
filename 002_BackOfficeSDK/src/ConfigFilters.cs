/*
 * The game's filter parameters sent with a remote configs fetch (by name).
 */
using System.Collections.Generic;

namespace BackOfficeSDK
{
    public class ConfigFilters
    {
        public readonly Dictionary<string, object> map = new Dictionary<string, object>();
    }
}
