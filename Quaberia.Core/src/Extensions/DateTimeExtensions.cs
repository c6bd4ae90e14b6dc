/*
 * Converts a DateTime to whole seconds since the Unix epoch, treating non-UTC values as local
 * time.
 */
using System;

namespace Quaberia.Core.Extensions {
    public static class DateTimeExtensions {
        public static int ToUnixTimestamp(this DateTime time) {
            return (int)(time.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
        }
    }
}
