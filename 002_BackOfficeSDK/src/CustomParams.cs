/*
 * The parameters of one back-office analytics event, by type: whole numbers, fractions and strings.
 */
using System.Collections.Generic;

namespace BackOfficeSDK
{
    public class CustomParams
    {
        /// <summary>
        /// PutInt widens its int into this long map. BackOffice.SendEvent writes the three maps as
        /// one JSON array, in the order long, double, string.
        /// </summary>
        public readonly Dictionary<string, long> MapLong = new Dictionary<string, long>();
        public readonly Dictionary<string, double> MapDouble = new Dictionary<string, double>();
        public readonly Dictionary<string, string> MapString = new Dictionary<string, string>();

        public void PutInt(string key, int value)
        {
            // The indexer overwrites, so putting a key again keeps only the last value. The same
            // key in two different maps is kept in both.
            MapLong[key] = value;
        }

        public void PutDouble(string key, double value)
        {
            MapDouble[key] = value;
        }

        public void PutString(string key, string value)
        {
            MapString[key] = value;
        }
    }
}
