/*
 * One entry in a filter: either a condition or a nested filter, chosen by Type, so filters can
 * nest inside one another.
 */
using System;
using Quaberia.ERP.SageIntacct.Enums;

namespace Quaberia.ERP.SageIntacct.Model
{
    [Serializable]
    public class QuaberiaSageIntacctFilterItem
    {
        public QuaberiaSageIntacctFilterItemType Type { get; set; }

        /// <summary>
        /// Both Condition and Filter start non-null; Equals and ToString read only the one that
        /// matches Type.
        /// </summary>
        public QuaberiaSageIntacctCondition Condition { get; set; } = new QuaberiaSageIntacctCondition();

        public QuaberiaSageIntacctFilter Filter { get; set; } = new QuaberiaSageIntacctFilter();

        public QuaberiaSageIntacctFilterItem()
        {
        }

        public QuaberiaSageIntacctFilterItem(QuaberiaSageIntacctFilterItemType type, QuaberiaSageIntacctCondition condition)
        {
            Type = type;
            Condition = condition;
        }

        public QuaberiaSageIntacctFilterItem(QuaberiaSageIntacctFilterItemType type, QuaberiaSageIntacctFilter filter)
        {
            Type = type;
            Filter = filter;
        }

        public override bool Equals(object obj)
        {
            var toCompareTo = obj as QuaberiaSageIntacctFilterItem;

            if (toCompareTo != null)
            {
                if (toCompareTo.Type != Type)
                    return false;

                // Types already match at this point, so checking the other item's Type decides
                // which member both sides compare.
                if (toCompareTo.Type == QuaberiaSageIntacctFilterItemType.Condition)
                {
                    // Conditions are equal only if the field, the comparison, the value's string
                    // form and the whole condition text all match.
                    if (toCompareTo.Condition.Field != Condition.Field || toCompareTo.Condition.Comparison != Condition.Comparison
                        || toCompareTo.Condition.Value.ToString() != Condition.Value.ToString()
                        || toCompareTo.Condition.ToString() != Condition.ToString())
                        return false;
                }
                else
                {
                    // Any type other than Condition is treated as a nested filter and compared
                    // recursively.
                    if (!Filter.Equals(toCompareTo.Filter))
                        return false;
                }

                return true;
            }

            return false;
        }

        public override string ToString()
        {
            // Mirrors Equals: a Condition item shows the condition's text, and anything else shows
            // the nested filter's shortened text.
            if (Type == QuaberiaSageIntacctFilterItemType.Condition)
                return Condition.ToString();

            return Filter.ToString();
        }
    }
}
