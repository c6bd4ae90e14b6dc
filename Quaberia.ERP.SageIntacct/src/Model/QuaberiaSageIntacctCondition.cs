/*
 * A single filter condition made of a field name, a comparison type and a value, with a readable
 * text form built from the comparison and the value.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Quaberia.ERP.SageIntacct.Enums;

namespace Quaberia.ERP.SageIntacct.Model
{
    [Serializable]
    public class QuaberiaSageIntacctCondition
    {
        public string Field { get; set; } = "";

        public ComparisonType Comparison { get; set; }

        /// <summary>
        /// Defaults to an empty static value, so a new condition has a value before one is
        /// assigned.
        /// </summary>
        public QuaberiaObject Value { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue, "");

        public QuaberiaSageIntacctCondition()
        {
        }

        public QuaberiaSageIntacctCondition(string field, ComparisonType comparison, QuaberiaObject value)
        {
            Field = field;
            Comparison = comparison;
            Value = value;
        }

        public override string ToString()
        {
            // The text is built in two passes: the first switch appends the comparison phrase
            // after the field, and the second appends the value in a form suited to that
            // comparison.
            var text = $"{Field} ";

            switch (Comparison)
            {
                case ComparisonType.NotEqualTo:
                    text += "is not equal to ";
                    break;
                case ComparisonType.LessThan:
                    text += "is less than ";
                    break;
                case ComparisonType.LessThanOrEqualTo:
                    text += "is less than or equal to ";
                    break;
                case ComparisonType.GreaterThan:
                    text += "is greater than ";
                    break;
                case ComparisonType.GreaterThanOrEqualTo:
                    text += "is greater than or equal to ";
                    break;
                case ComparisonType.Between:
                    text += "is between ";
                    break;
                case ComparisonType.In:
                    text += "is in ";
                    break;
                case ComparisonType.Like:
                    text += "is like ";
                    break;
                case ComparisonType.NotLike:
                    text += "is not like ";
                    break;
                case ComparisonType.IsNull:
                    text += "is null ";
                    break;
                // Any comparison not listed above, including plain equality, reads as "is equal
                // to".
                default:
                    text += "is equal to ";
                    break;
            }

            switch (Comparison)
            {
                case ComparisonType.Between:
                    // Between expects a list of strings, and a null result is treated as an empty
                    // list. For field AMOUNT with values 10 and 20 the text is "AMOUNT is between
                    // 10 and 20".
                    var values = (List<string>)Value ?? new List<string>();

                    if (values.Count == 2)
                    {
                        text += $"{values[0]} and {values[1]}";
                    }
                    else if (values.Count == 1)
                    {
                        text += values[0];
                    }
                    else
                    {
                        // With no values, or more than two, the whole text is replaced, so the
                        // field name and the phrase are dropped.
                        text = "No values selected";
                    }
                    break;
                case ComparisonType.In:
                    var tempValues = (List<string>)Value ?? new List<string>();

                    // For field STATE with values A and B this gives "STATE is in (A,B)".
                    text += $"({string.Join(",", tempValues)})";
                    break;
                // Also reached for IsNull, so the value text follows "is null ".
                default:
                    text += (string)Value;
                    break;
            }

            return text;
        }
    }
}
