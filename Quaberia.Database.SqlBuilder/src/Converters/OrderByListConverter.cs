using System;
using Quaberia.Core.TypeConverters;
using Quaberia.Database.SqlBuilder.Objects;

namespace Quaberia.Database.SqlBuilder.Converters
{
    #region querying

    /// <summary>
    /// Converts lists of ORDER BY fields, shown as a count with the label "sort field".
    /// </summary>
    [Serializable]
    public class OrderByListConverter : ListConverter<OrderBy>
    {
        public OrderByListConverter()
        {
            base.Label = "sort field";
        }
    }

    #endregion querying
}
