/*
 * Parses strings into bool, short, int, long, double, decimal and DateTime. Each type comes in
 * four forms: a parseability test, a parse with a caller default, a parse to a nullable that is
 * null on failure, and a parse that throws. The non-throwing forms call the type's TryParse,
 * mostly after an explicit null check. The throwing forms call Parse directly. Numeric and date
 * parsing follow the current culture. A final pair encodes text to bytes.
 */
using System;
using System.Text;

namespace Lorletor.Extensions
{
    public static class StringTypeConversionExtensions
    {
        /// <summary>
        /// bool.TryParse accepts "true" and "false" in any letter case with surrounding whitespace,
        /// but not "1" or "0".
        /// </summary>
        public static bool IsParseableAsBoolean(this string text)
        {
            if (text.IsNull()) return false;

            bool dummy;
            return bool.TryParse(text, out dummy);
        }

        /// <summary>
        /// Example: "TRUE" gives true, while "yes" gives defaultValue.
        /// </summary>
        public static bool ToBooleanOr(this string text, bool defaultValue)
        {
            if (text.IsNull()) return defaultValue;

            bool result;
            return bool.TryParse(text, out result)
                ? result
                : defaultValue;
        }

        public static bool? ToBooleanOrNull(this string text)
        {
            if (text.IsNull()) return null;

            bool result;
            return bool.TryParse(text, out result)
                ? result
                : (bool?) null;
        }

        /// <summary>
        /// Null text throws ArgumentNullException, and unrecognised text throws FormatException.
        /// </summary>
        public static bool ToBooleanOrThrowException(this string text)
        {
            return bool.Parse(text);
        }

        public static bool IsParseableAsShort(this string text)
        {
            if (text.IsNull()) return false;

            short dummy;
            // TryParse rejects overflow, so "40000" is not parseable as short.
            return short.TryParse(text, out dummy);
        }

        public static short ToShortOr(this string text, short defaultValue)
        {
            if (text.IsNull()) return defaultValue;

            short result;
            return short.TryParse(text, out result)
                ? result
                : defaultValue;
        }

        public static short? ToShortOrNull(this string text)
        {
            if (text.IsNull()) return null;

            short result;
            return short.TryParse(text, out result)
                ? result
                : (short?) null;
        }

        /// <summary>
        /// The parsed short is widened to int on return. Out-of-range text such as "40000" throws
        /// OverflowException.
        /// </summary>
        public static int ToShortOrThrowException(this string text)
        {
            return short.Parse(text);
        }

        public static bool IsParseableAsInt(this string text)
        {
            if (text.IsNull()) return false;

            int dummy;
            // int.TryParse allows surrounding whitespace and a leading sign but no group
            // separators, so " 42 " parses and "1,000" does not.
            return int.TryParse(text, out dummy);
        }

        public static int ToIntOr(this string text, int defaultValue)
        {
            if (text.IsNull()) return defaultValue;

            int result;
            return int.TryParse(text, out result)
                ? result
                : defaultValue;
        }

        public static int? ToIntOrNull(this string text)
        {
            if (text.IsNull()) return null;

            int result;
            return int.TryParse(text, out result)
                ? result
                : (int?) null;
        }

        public static int ToIntOrThrowException(this string text)
        {
            return int.Parse(text);
        }

        public static bool IsParseableAsLong(this string text)
        {
            if (text.IsNull()) return false;

            long dummy;
            return long.TryParse(text, out dummy);
        }

        public static long ToLongOr(this string text, long defaultValue)
        {
            if (text.IsNull()) return defaultValue;

            long result;
            return long.TryParse(text, out result)
                ? result
                : defaultValue;
        }

        /// <summary>
        /// There is no null check here, but long.TryParse returns false for null, so null still
        /// yields null.
        /// </summary>
        public static long? ToLongOrNull(this string text)
        {
            long result;
            return long.TryParse(text, out result)
                ? result
                : (long?)null;
        }

        public static long ToLongOrThrowException(this string text)
        {
            return long.Parse(text);
        }

        public static bool IsParseableAsDouble(this string text)
        {
            if (text.IsNull()) return false;

            double dummy;
            // The current culture's decimal and group separators apply, so the same text can give
            // different values under different regional settings.
            return double.TryParse(text, out dummy);
        }

        public static double ToDoubleOr(this string text, double defaultValue)
        {
            if (text.IsNull()) return defaultValue;

            double result;
            return double.TryParse(text, out result)
                ? result
                : defaultValue;
        }

        public static double? ToDoubleOrNull(this string text)
        {
            if (text.IsNull()) return null;

            double result;
            return double.TryParse(text, out result)
                ? result
                : (double?) null;
        }

        public static double ToDoubleOrThrowException(this string text)
        {
            return double.Parse(text);
        }

        public static bool IsParseableAsDecimal(this string text)
        {
            if (text.IsNull()) return false;

            decimal dummy;
            // decimal.TryParse allows group separators, so "1,000.5" gives 1000.5 under a culture
            // using comma grouping and a dot decimal point.
            return decimal.TryParse(text, out dummy);
        }

        public static decimal ToDecimalOr(this string text, decimal defaultValue)
        {
            if (text.IsNull()) return defaultValue;

            decimal result;
            return decimal.TryParse(text, out result)
                ? result
                : defaultValue;
        }

        public static decimal? ToDecimalOrNull(this string text)
        {
            if (text.IsNull()) return null;

            decimal result;
            return decimal.TryParse(text, out result)
                ? result
                : (decimal?) null;
        }

        public static decimal ToDecimalOrThrowException(this string text)
        {
            return decimal.Parse(text);
        } 

        public static bool IsParseableAsDateTime(this string text)
        {
            if (text.IsNull()) return false;

            DateTime dummy;
            // Day and month order and accepted patterns follow the current culture, so the same
            // text can parse differently, or fail, on another machine.
            return DateTime.TryParse(text, out dummy);
        }

        public static DateTime ToDateTimeOr(this string text, DateTime defaultValue)
        {
            if (text.IsNull()) return defaultValue;

            DateTime result;
            return DateTime.TryParse(text, out result)
                ? result
                : defaultValue;
        }

        public static DateTime? ToDateTimeOrNull(this string text)
        {
            if (text.IsNull()) return null;

            DateTime result;
            return DateTime.TryParse(text, out result)
                ? result
                : (DateTime?) null;
        }

        public static DateTime ToDateTimeOrThrowException(this string text)
        {
            return DateTime.Parse(text);
        }

        /// <summary>
        /// Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET Core,
        /// so the bytes can differ between runtimes.
        /// </summary>
        public static byte[] ToByteArray(this string text)
        {
            return text.ToByteArray(Encoding.Default);
        }
        public static byte[] ToByteArray(this string text, Encoding encoding)
        {
            // Null text gives null, and empty text gives an empty array.
            return text.IsNull() ? null : encoding.GetBytes(text);
        }
    }
}
