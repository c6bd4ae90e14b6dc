/*
 * Specialises the generic list converter for Where items and sets its inherited label to "where
 * clause" when constructed.
 */
using System;
using Quaberia.Core.TypeConverters;
using Quaberia.Database.SqlBuilder.Objects;

namespace Quaberia.Database.SqlBuilder.Converters
{
    #region querying

    [Serializable]
    public class WhereListConverter : ListConverter<Where>
    {
        public WhereListConverter()
        {
            base.Label = "where clause";
        }
    }

    #endregion querying
}
