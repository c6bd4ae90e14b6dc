using System;
using System.Collections.Generic;
using Quaberia.Database.SqlBuilder.Enums;

namespace Quaberia.Database.SqlBuilder.Objects
{
    /// <summary>
    /// A bracketed group of Where conditions. The clauses of a query are alternatives: a clause is
    /// joined to the next one with OR unless its LogicOperator is set to And.
    /// </summary>
    [Serializable]
    public class WhereClause
    {
        public WhereClause()
        {
            LogicOperator = LogicOperatorEnum.Or;
            Where = new List<Where>();
        }

        /// <summary>
        /// How this clause is joined to the next clause.
        /// </summary>
        public LogicOperatorEnum LogicOperator { get; set; }

        /// <summary>
        /// The conditions of the clause.
        /// </summary>
        public List<Where> Where { get; set; }
    }
}
