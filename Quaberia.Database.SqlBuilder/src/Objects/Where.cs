using System;
using System.Collections.Generic;

namespace Quaberia.Database.SqlBuilder.Objects
{
    /// <summary>
    /// A condition of a WhereClause. Its SubClauses are bracketed with it, e.g. (a OR b OR c).
    /// LogicOperator joins it to the next Where of the clause.
    /// </summary>
    [Serializable]
    public class Where : SubWhere
    {
        public Where()
        {
            SubClauses = new List<SubWhere>();
        }

        /// <summary>
        /// Conditions bracketed together with this one.
        /// </summary>
        public List<SubWhere> SubClauses { get; set; }
    }
}
