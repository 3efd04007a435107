/*
 * Tests one bit of a ConfigResponseFlags value by masking, so other bits don't matter: for Keep
 * combined with Missed, IsKeep and IsMissed both return true.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOfficeSDK
{
	public static class ConfigResponseFlagsExtensions
	{
		public static bool IsKeep(this ConfigResponseFlags flags)
		{
			return (flags & ConfigResponseFlags.Keep) == ConfigResponseFlags.Keep;
		}
		
		public static bool IsFiltered(this ConfigResponseFlags flags)
		{
			return (flags & ConfigResponseFlags.Filtered) == ConfigResponseFlags.Filtered;
		}
		
		public static bool IsMissed(this ConfigResponseFlags flags)
		{
			return (flags & ConfigResponseFlags.Missed) == ConfigResponseFlags.Missed;
		}
	}
}
