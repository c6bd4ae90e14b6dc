/*
 * A search condition whose field, comparison, value and operator come from BaseSearchClause, plus
 * a list of nested sub-clauses that ToString appends after the operator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Enums;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable()]
    public class SearchClause : BaseSearchClause
    {
        /// <summary>
        /// The sub-clause list is created here and in the other constructor so that ToString can
        /// call Any() on it.
        /// </summary>
        public SearchClause()
        {
            SubSearchClauses = new List<SubSearchClause>();
        }

        public SearchClause(string field, bool literal, OperatorEnum op, ComparisonEnum comparison, string value)
        {
            Field = field;
            Literal = literal;
            Operator = op;
            Comparison = comparison;
            Value = value;
            SubSearchClauses = new List<SubSearchClause>();
        }

        [DisplayName("Sub Search Clauses")]
        [TypeConverter(typeof(SubSearchClauseConverter))]
        public List<SubSearchClause> SubSearchClauses { get; set; }

        /// <summary>
        /// Renders "Field Comparison Value" using enum names. Only when sub-clauses exist does it
        /// add the operator between spaces and then each sub-clause back to back with no separator,
        /// for example "Name Equals2 Acme AND Email Equals2 x".
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.Append(string.Format("{0} {1} {2}", Field, Comparison, Value));

            if (SubSearchClauses.Any())
            {
                sb.Append(string.Format(" {0} ", Operator));

                foreach (var ssc in SubSearchClauses)
                {
                    sb.Append(ssc.ToString());
                }
            }

            return sb.ToString();
        }
    }
}
