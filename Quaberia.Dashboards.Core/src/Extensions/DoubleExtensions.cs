/*
 * Rounds numbers to a few significant digits and shortens them with k and m suffixes for display.
 */
using System;

namespace Quaberia.Dashboards.Core.Extensions
{
    public static class DoubleExtensions
    {
        public static double RoundToSignificantDigits(this double value, int digits)
        {
            // Zero is handled first because Log10 of zero is negative infinity.
            if (value == 0)
            {
                return 0d;
            }

            // Example: 12345 has Log10 about 4.09, floor 4, plus 1, so the scale is 100000. Then
            // 0.12345 rounds to 0.123, and times the scale gives 12300.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1);
            return scale * Math.Round(value / scale, digits);
        }

        public static string ToKiloFormat(this double value)
        {
            // Thresholds run from largest down. For example, 2345678 becomes 2.35 and then
            // "2.35m". Values above 1000 and below 10000 are shown whole with group separators.
            // Negative values all fall to the last branch.
            if (value >= 100000000)
            {
                return (RoundToSignificantDigits(value / 1000000, 3)).ToString("N0") + "m";
            }
            else if (value >= 1000000)
            {
                return (RoundToSignificantDigits(value / 1000000, 3)).ToString("0.##") + "m";
            }
            else if (value >= 10000)
            {
                return (RoundToSignificantDigits(value / 1000, 3)).ToString("0.##") + "k";
            }
            else if (value > 1000)
            {
                return value.ToString("N0");
            }
            else
            {
                return RoundToSignificantDigits(value, 3).ToString("0.##");
            }
        }
    }
}
