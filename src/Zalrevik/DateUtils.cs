using System;
using System.Globalization;

namespace Zalrevik
{
    public static class DateUtils
    {
        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Adds a time of day given as text to a date. For example, 2020-01-01 with "10:30" and
        /// the format "HH:mm" gives 2020-01-01 10:30. Text that does not match the format throws.
        /// </summary>
        public static DateTime AddTimePart(DateTime date, string timePart, string format)
        {
            DateTime time = DateTime.ParseExact(timePart, format, CultureInfo.InvariantCulture);
            return date.Add(time.TimeOfDay);
        }
    }
}
