using System;
using Quaberia.Database.SqlBuilder.Enums;

namespace Quaberia.Database.SqlBuilder.Objects
{
    /// <summary>
    /// One field of an ORDER BY.
    /// </summary>
    [Serializable]
    public class OrderBy
    {
        public string FieldName { get; set; }

        public SortingEnum SortOrder { get; set; }
    }
}
