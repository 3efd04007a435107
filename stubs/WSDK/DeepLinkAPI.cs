// Stand-in for the SDK's deep-link API (WSDK.Referrals): the link that opened the app, and its
// query parameters. No store or browser opens the app here, so there is no link (Link is empty)
// unless a test sets one. GetParamFromLink reads one parameter of it (empty when absent); with
// consume it is also taken out of the link, so it is read once.
using System.Collections.Generic;
using System.Linq;
using WSDK.Core.Utils;

namespace WSDK.Referrals
{
    public static class DeepLinkAPI
    {
        public static string Link { get; set; }

        public static string GetParamFromLink(string name, bool consume)
        {
            Dictionary<string, string> parameters = UrlUtils.GetParamsFromURI(Link);
            string value;
            if (!parameters.TryGetValue(name, out value))
            {
                return string.Empty;
            }
            if (consume)
            {
                parameters.Remove(name);
                string path = Link.Substring(0, Link.IndexOf('?'));
                Link = parameters.Count == 0 ? path : path + "?" + string.Join("&", parameters.Select(p => p.Key + "=" + p.Value));
            }
            return value;
        }
    }
}
