using System;
using Quaberia.Core.TypeConverters;
using Quaberia.Database.SqlBuilder.Objects;

namespace Quaberia.Database.SqlBuilder.Converters
{
    #region querying

    /// <summary>
    /// Converts lists of where clause groups, shown as a count with the label "where clause group".
    /// </summary>
    [Serializable]
    public class WhereClauseListConverter : ListConverter<WhereClause>
    {
        public WhereClauseListConverter()
        {
            base.Label = "where clause group";
        }
    }

    #endregion querying
}
