/*
 * A query object whose output is a WHERE statement built from its clause list by the inherited
 * BuildWhereStatement; the list starts empty.
 */
using WeltaFen.Objects;
using Quaberia.Core.Exceptions;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Objects;
using System.Collections.Generic;

namespace WeltaFen.Sage200V10.Objects
{
    public class WhereSettings : BaseQuery
    {
        public List<WhereClause> WhereClauses { get; set; }

        public WhereSettings()
        {
            WhereClauses = new List<WhereClause>();
        }

        public override string GenerateQuery()
        {
            return BuildWhereStatement(WhereClauses);
        }
    }
}
