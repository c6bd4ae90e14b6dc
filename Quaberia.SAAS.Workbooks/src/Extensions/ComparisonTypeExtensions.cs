/*
 * Converts between ComparisonType members and their operator tokens by reading each member's
 * DescriptionAttribute through reflection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Quaberia.SAAS.Workbooks.Enums;

namespace Quaberia.SAAS.Workbooks.Extensions
{
    public static class ComparisonTypeExtensions
    {
        /// <summary>
        /// Finds the enum field named after the member and returns its Description, so GreaterThan
        /// gives "gt"; without an attribute it falls back to the lowercased name.
        /// </summary>
        public static string GetComparisonOperator(this ComparisonType comparisonType)
        {
            if ((comparisonType.GetType().GetField(comparisonType.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false) is DescriptionAttribute[] attributes && attributes.Any()))
            {
                return attributes.First().Description;
            }

            return comparisonType.ToString().ToLower();
        }

        /// <summary>
        /// Tries the member name first, ignoring case, so "greaterthan" gives GreaterThan;
        /// Enum.TryParse also accepts numeric text, so "3" gives IsNotBlank.
        /// </summary>
        public static ComparisonType? GetComparisonType(this string operatorString)
        {
            if (Enum.TryParse(operatorString, true, out ComparisonType comparisonType))
            {
                return comparisonType;
            }

            // If the name does not parse, each field's Description is compared to the input with
            // exact, case-sensitive matching, so "gt" gives GreaterThan but "GT" does not; if
            // nothing matches, the method returns null.
            foreach (FieldInfo field in typeof(ComparisonType).GetFields())
            {
                if ((field.GetCustomAttribute(typeof(DescriptionAttribute), false)
                    as DescriptionAttribute)?.Description == operatorString)
                {
                    return (ComparisonType)field.GetValue(null);
                }
            }

            return null;
        }
    }
}
