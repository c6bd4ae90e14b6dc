/*
 * A group of filter items joined by one logical operator, with value equality and a shortened text
 * form.
 */
using System;
using System.Collections.Generic;
using Quaberia.ERP.SageIntacct.Enums;

namespace Quaberia.ERP.SageIntacct.Model
{
    [Serializable]
    public class QuaberiaSageIntacctFilter
    {
        public OperatorType Operator { get; set; }

        public List<QuaberiaSageIntacctFilterItem> FilterItems { get; set; } = new List<QuaberiaSageIntacctFilterItem>();

        public QuaberiaSageIntacctFilter()
        {
        }

        public QuaberiaSageIntacctFilter(OperatorType op)
        {
            Operator = op;
        }

        /// <summary>
        /// Equal only when the other object is a filter with the same operator and the same items
        /// in the same order. Items are compared pairwise with
        /// QuaberiaSageIntacctFilterItem.Equals, which recurses into nested filters.
        /// </summary>
        public override bool Equals(object obj)
        {
            var toCompareTo = obj as QuaberiaSageIntacctFilter;

            if (toCompareTo != null)
            {
                if (toCompareTo.Operator != Operator)
                    return false;

                if (toCompareTo.FilterItems.Count != FilterItems.Count)
                    return false;

                for (int i = 0; i < FilterItems.Count; i++)
                {
                    var compareTo = toCompareTo.FilterItems[i];

                    if (!FilterItems[i].Equals(compareTo))
                        return false;
                }

                return true;
            }

            return false;
        }

        public override string ToString()
        {
            // Items are joined with the operator's enum name in upper case between spaces. Text
            // over 60 characters is cut to the first 60 plus "...", so a 75-character join becomes
            // 63 characters.
            var text = string.Join(" " + Operator.ToString().ToUpper() + " ", FilterItems);

            if (text.Length > 60)
                text = text.Substring(0, 60) + "...";

            return text;
        }
    }
}
