/*
 * Converts between DateTime values and whole Unix seconds or milliseconds. It also parses two date
 * formats, a yyyy-MM-dd string and a yyyyMMdd-packed integer, into those values.
 */
using System;
using System.Globalization;

    public static class DateTimeUtils {
        /// <summary>
        /// The epoch has an unspecified kind, so subtraction ignores time zones: feeding
        /// DateTime.Now gives local-clock seconds, not true Unix time.
        /// </summary>
        private static readonly DateTime UnixStartDate = new DateTime (1970, 1, 1, 0, 0, 0, 0);
        private static readonly CultureInfo EnUs = new CultureInfo ("en-US");
        public const int SECONDS_IN_DAY = 86400;

        public static int GetCurrentTime () {
            return DateTimeToUnixTime (DateTime.UtcNow);
        }

        public static int GetCurrentTimeLocal () {
            return DateTimeToUnixTime (DateTime.Now);
        }

        public static DateTime GetCurrentTimeUTC () {
            return DateTime.UtcNow;
        }

        public static long GetCurrentTimeInMs () {
            return (long) (DateTime.UtcNow - UnixStartDate).TotalMilliseconds;
        }

        public static int DateTimeToUnixTime (DateTime dateTime) {
            return (int) (dateTime - UnixStartDate).TotalSeconds;
        }

        public static DateTime UnixTimeToDateTime (int unixTime) {
            return UnixStartDate.Add (new TimeSpan (0, 0, unixTime));
        }

        /// <summary>
        /// Parses exactly yyyy-MM-dd in the en-US culture; any other shape, or null, returns 0
        /// instead of throwing.
        /// </summary>
        public static int ParceDateString (string value) {
            DateTime date;
            if (DateTime.TryParseExact (value, "yyyy-MM-dd", EnUs, DateTimeStyles.None, out date)) {
                return DateTimeToUnixTime (date);
            }
            return 0;
        }

        /// <summary>
        /// Zero maps to default(DateTime). Other values split as yyyyMMdd: date / 10000 gives the
        /// year, (date / 100) % 100 the month and date % 100 the day. An invalid month or day makes
        /// the DateTime constructor throw.
        /// </summary>
        public static DateTime ParseIntDate (int date) {
            if (date == default (int)) {
                return default (DateTime);
            } else {
                return new DateTime (
                    date / 10000,
                    (date / 100) % 100,
                    date % 100
                );
            }
        }

        /// <summary>
        /// Whether the device's local clock is in that time of day: morning from 6 to 12, day from
        /// 12 to 18, evening from 18 to 22, night from 22 to 6.
        /// </summary>
        public static bool IsTimeOfDay (TimeOfDay timeOfDay) {
            int hour = DateTime.Now.Hour;
            switch (timeOfDay) {
                case TimeOfDay.Morning:
                    return hour >= 6 && hour < 12;
                case TimeOfDay.Day:
                    return hour >= 12 && hour < 18;
                case TimeOfDay.Evening:
                    return hour >= 18 && hour < 22;
                default:
                    return hour >= 22 || hour < 6;
            }
        }
    }
