using System;
using Quaberia.Core.TypeConverters;

namespace Quaberia.Database.SqlBuilder.Converters
{
    #region querying

    /// <summary>
    /// Converts lists of column names, shown as a count with the label "column".
    /// </summary>
    [Serializable]
    public class ColumnListConverter : ListConverter<string>
    {
        public ColumnListConverter()
        {
            base.Label = "column";
        }
    }

    #endregion querying
}
