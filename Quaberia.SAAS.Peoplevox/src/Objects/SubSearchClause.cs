/*
 * A single nested search condition that SearchClause.ToString appends after its own operator. It
 * has no children of its own.
 */
using System;
using Quaberia.SAAS.Peoplevox.Enums;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable()]
    public class SubSearchClause : BaseSearchClause
    {
        public SubSearchClause()
        {
            
        }

        public SubSearchClause(string field, bool literal, OperatorEnum op, ComparisonEnum comparison, string value)
        {
            Field = field;
            Literal = literal;
            Operator = op;
            Comparison = comparison;
            Value = value;
        }

        /// <summary>
        /// Uses the same format as the parent clause but without an operator, so consecutive
        /// sub-clauses render with no space between them.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1} {2}", Field, Comparison, Value);
        }
    }
}
