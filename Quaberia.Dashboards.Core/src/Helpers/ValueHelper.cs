/*
 * Small numeric helpers: an average that yields 0 instead of dividing by a count of zero or less,
 * and parsing that falls back to a second string when the input does not parse.
 */
namespace Quaberia.Dashboards.Core.Helpers
{
    public static class ValueHelper
    {
        public static double CalculateAverage(double sum, double count)
        {
            return count > 0 ? sum / count : 0;
        }

        public static double? StringToDouble(string input, string fallback = null)
        {
            // A null or empty input returns null at once, even when a fallback is given. The
            // fallback is tried only when a non-empty input fails to parse. Parsing uses the
            // current culture.
            if (!string.IsNullOrEmpty(input))
            {               
                if (double.TryParse(input, out double result))
                {
                    return result;
                }
                else if (!string.IsNullOrEmpty(fallback) && double.TryParse(fallback, out double fallbackResult))
                {
                    return fallbackResult;
                }
            }

            return null;
        }
    }
}
