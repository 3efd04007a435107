// Stand-in for the SDK's URL helpers (WSDK.Core.Utils): the query parameters of a URI, decoded.
using System;
using System.Collections.Generic;

namespace WSDK.Core.Utils
{
    public static class UrlUtils
    {
        public static Dictionary<string, string> GetParamsFromURI(string uri)
        {
            var result = new Dictionary<string, string>();
            int start = uri == null ? -1 : uri.IndexOf('?');
            if (start < 0)
            {
                return result;
            }
            string query = uri.Substring(start + 1);
            int fragment = query.IndexOf('#');
            if (fragment >= 0)
            {
                query = query.Substring(0, fragment);
            }
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                string value = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                result[key] = value;
            }
            return result;
        }
    }
}
