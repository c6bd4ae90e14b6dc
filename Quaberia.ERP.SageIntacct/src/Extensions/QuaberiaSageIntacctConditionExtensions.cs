/*
 * Turns one stored condition into an Intacct SDK query filter on a single field. The Comparison
 * picks which setter runs on a new Filter built from the condition's Field, and Value is cast to
 * the type that setter takes. The item converter calls this for every condition item, so each leaf
 * of a nested filter tree is built here.
 */
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Quaberia.ERP.SageIntacct.Enums;
using Quaberia.ERP.SageIntacct.Model;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class QuaberiaSageIntacctConditionExtensions
    {
        /// <summary>
        /// Value must match the comparison: a string for single-value tests, a List&lt;string&gt;
        /// for Between, In and NotIn, and unused for null tests; a mismatch throws InvalidCastException.
        /// </summary>
        public static Filter ConvertToFilter(this QuaberiaSageIntacctCondition quaberiaSageIntacctCondition)
        {
            // Typed as IFilter because each setter's return value is stored here, and the final
            // cast to Filter succeeds only when that returned object is a Filter instance.
            IFilter filter = null;

            // Exactly one branch runs, and each branch builds a fresh Filter on the same field, so
            // one condition always yields one single-field filter.
            switch (quaberiaSageIntacctCondition.Comparison)
            {
                case ComparisonType.NotEqualTo:
                    // A null Value casts to a null string without error, so a null operand is
                    // passed to the setter rather than failing here.
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetNotEqualTo((string)quaberiaSageIntacctCondition.Value);
                    break;
                case ComparisonType.LessThan:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetLessThan((string)quaberiaSageIntacctCondition.Value);
                    break;
                case ComparisonType.LessThanOrEqualTo:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetLessThanOrEqualTo((string)quaberiaSageIntacctCondition.Value);
                    break;
                case ComparisonType.GreaterThan:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetGreaterThan((string)quaberiaSageIntacctCondition.Value);
                    break;
                case ComparisonType.GreaterThanOrEqualTo:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetGreaterThanOrEqualTo((string)quaberiaSageIntacctCondition.Value);
                    break;
                case ComparisonType.Between:
                    // Between takes the list given; its size and order come from the SDK.
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetBetween((System.Collections.Generic.List<string>)quaberiaSageIntacctCondition.Value);
                    break;
                // In and NotIn take the whole list as the set of values; a null Value casts to
                // null and is passed on as null.
                case ComparisonType.In:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetIn((System.Collections.Generic.List<string>)quaberiaSageIntacctCondition.Value);
                    break;
                case ComparisonType.NotIn:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetNotIn((System.Collections.Generic.List<string>)quaberiaSageIntacctCondition.Value);
                    break;
                // The pattern string is passed unchanged, so any wildcards must already be present
                // in Value.
                case ComparisonType.Like:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetLike((string)quaberiaSageIntacctCondition.Value);
                    break;
                case ComparisonType.NotLike:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetNotLike((string)quaberiaSageIntacctCondition.Value);
                    break;
                // Null tests never read Value, so any Value, even one of the wrong type, is
                // accepted for them.
                case ComparisonType.IsNull:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetIsNull();
                    break;
                case ComparisonType.IsNotNull:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetIsNotNull();
                    break;
                // Equal and any unlisted comparison become an equality test on the string value.
                default:
                    filter = new Filter(quaberiaSageIntacctCondition.Field).SetEqualTo((string)quaberiaSageIntacctCondition.Value);
                    break;
            }

            // The result is handed back as the concrete Filter, while the item converter returns
            // it as IFilter.
            return (Filter)filter;
        }
    }
}
