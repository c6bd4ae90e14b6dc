/*
 * Typed wrappers over System.Enum for the type parameter T, plus flag arithmetic. Each wrapper
 * passes typeof(T) to the matching Enum method and casts the result back to T. The flag methods
 * convert both operands to int and combine them bitwise. The editing ones then rebuild a T through
 * ToObject.
 */
using System;

namespace Lorletor.Util
{
    /// <summary>
    /// T must be an enum type, because the Enum calls throw ArgumentException for any other type.
    /// </summary>
    public static class EnumHelper<T>
    {
        public static string Format(object value, string format)
        {
            return Enum.Format(typeof (T), value, format);
        }

        public static string GetName(object value)
        {
            return Enum.GetName(typeof (T), value);
        }

        public static string[] GetNames()
        {
            return Enum.GetNames(typeof (T));
        }

        public static Type GetUnderlyingType()
        {
            return Enum.GetUnderlyingType(typeof (T));
        }

        public static T[] GetValues()
        {
            return (T[]) Enum.GetValues(typeof (T));
        }

        /// <summary>
        /// True only when every bit of flag is set in value, so a zero flag gives true. Example:
        /// for value 6 (binary 110), flag 2 gives true and flag 3 gives false. Enum values outside
        /// int range make Convert.ToInt32 throw OverflowException.
        /// </summary>
        public static bool HasFlag(T value, T flag)
        {
            var intValue = Convert.ToInt32(value);
            var intFlag = Convert.ToInt32(flag);

            return ((intValue & intFlag) == intFlag);
        }

        public static bool IsDefined(object value)
        {
            return Enum.IsDefined(typeof (T), value);
        }

        public static T Parse(string value)
        {
            return (T) Enum.Parse(typeof (T), value);
        }

        public static T Parse(string value, bool ignoreCase)
        {
            return (T) Enum.Parse(typeof (T), value, ignoreCase);
        }

        public static T SetFlag(T value, T flag, bool setFlag)
        {
            return setFlag ? AddFlag(value, flag) : RemoveFlag(value, flag);
        }

        public static T AddFlag(T value, T flag)
        {
            var intValue = Convert.ToInt32(value);
            var intFlag = Convert.ToInt32(flag);

            return ToObject(intValue | intFlag);
        }

        public static T RemoveFlag(T value, T flag)
        {
            var intValue = Convert.ToInt32(value);
            var intFlag = Convert.ToInt32(flag);

            // Example: value 7 with flag 2 gives 7 & ~2 = 5. Clearing an unset flag leaves the
            // value unchanged.
            return ToObject(intValue & ~intFlag);
        }

        public static T ToggleFlag(T value, T flag)
        {
            var intValue = Convert.ToInt32(value);
            var intFlag = Convert.ToInt32(flag);
            // ReSharper disable once RedundantNameQualifier
            return EnumHelper<T>.ToObject(intValue ^ intFlag);
        }

        public static T ToObject(object value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }

        /// <summary>
        /// Any exception from Parse is caught, including those for null or unknown names, and
        /// reported as false with result left at default(T). Numeric text such as "42" parses even
        /// when 42 is not a defined member.
        /// </summary>
        public static bool TryParse(string value, out T result)
        {
            result = default(T);
            try
            {
                result = Parse(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryParse(string value, bool ignoreCase, out T result)
        {
            result = default(T);
            try
            {
                result = Parse(value, ignoreCase);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
