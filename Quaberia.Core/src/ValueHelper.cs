/*
 * Small converters and defaulting helpers for loosely typed values. The To methods parse text and
 * fall back to the type's default instead of throwing, and the Get methods return a fallback value
 * when the input is null or empty.
 */
using System;

namespace Quaberia.Core
{
    #region Namespace: Quaberia.Core.Helpers
    namespace Helpers
    {
        public static class ValueHelper
        {
            public static string InsertValue(string inputValue1, string inputValue2)
            {
                // Only null falls through to the second value; an empty first value is returned as
                // it is, unlike GetString below. A null second value gives an empty string, never
                // null.
                if (inputValue1 == null)
                {
                    if (string.IsNullOrEmpty(inputValue2))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return inputValue2;
                    }
                }
                else
                {
                    return inputValue1;
                }
            }

            public static int ToInt(object inputValue)
            {
                int result;
                // The input is turned into text with ToString, so it must not be null. Parsing
                // uses the current culture, and text that does not parse, such as "12.5" for an
                // int, leaves 0.
                int.TryParse(inputValue.ToString(), out result);
                return result;
            }

            public static double ToDouble(object inputValue)
            {
                double result;
                // Decimal and group separators follow the current culture, and a failed parse
                // gives 0.
                double.TryParse(inputValue.ToString(), out result);
                return result;
            }

            public static decimal ToDecimal(object inputValue)
            {
                decimal result;
                decimal.TryParse(inputValue.ToString(), out result);
                return result;
            }

            public static DateTime ToDateTime(object inputValue)
            {
                DateTime result;
                // Text that does not parse gives DateTime.MinValue.
                DateTime.TryParse(inputValue.ToString(), out result);
                return result;
            }

            public static T Get<T>(T inputValue, T defaultValue)
            {
                T outputValue = default(T);

                // A value whose text is empty counts as missing, so for strings "" falls back just
                // as null does. A number 0 is kept, because its text "0" is not empty.
                if (inputValue != null && inputValue.ToString() != string.Empty)
                {
                    outputValue = inputValue;
                }
                else
                {
                    outputValue = defaultValue;
                }

                return outputValue;
            }

            public static int GetInt(int? value, int defaultValue)
            {
                // This getter and the other nullable getters below each behave like value ??
                // defaultValue.
                if (value.HasValue)
                {
                    return value.Value;
                }
                else
                {
                    return defaultValue;
                }
            }

            public static string GetString(string value, string defaultValue)
            {
                // Both null and empty give the default.
                if (string.IsNullOrEmpty(value))
                {
                    return defaultValue;
                }
                else
                {
                    return value;
                }
            }

            public static bool GetBool(bool? value, bool defaultValue)
            {
                if (value.HasValue)
                {
                    return value.Value;
                }
                else
                {
                    return defaultValue;
                }
            }

            public static DateTime GetDateTime(DateTime? value, DateTime defaultValue)
            {
                if (value.HasValue)
                {
                    return value.Value;
                }
                else
                {
                    return defaultValue;
                }
            }

            public static double GetDouble(double? value, double defaultValue)
            {
                if (value.HasValue)
                {
                    return value.Value;
                }
                else
                {
                    return defaultValue;
                }
            }

            public static float GetFloat(float? value, float defaultValue)
            {
                if (value.HasValue)
                {
                    return value.Value;
                }
                else
                {
                    return defaultValue;
                }
            }

            public static decimal GetDecimal(decimal? value, decimal defaultValue)
            {
                if (value.HasValue)
                {
                    return value.Value;
                }
                else
                {
                    return defaultValue;
                }
            }

            public static short GetShort(short? value, short defaultValue)
            {
                if (value.HasValue)
                {
                    return value.Value;
                }
                else
                {
                    return defaultValue;
                }
            }
        }
    }
    #endregion Namespace: Quaberia.Core.Helpers
}
