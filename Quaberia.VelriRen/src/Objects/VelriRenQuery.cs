using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Converters;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System;

namespace Quaberia.VelriRen.Objects
{
    /// <summary>
    /// Defined structure for querying VelriRen APIs
    /// </summary>
    [Serializable]
    [Category("Download Settings")]
    [DisplayName("VelriRen Query Settings")]
    [Description("Settings to allow filtering and ordering of the data.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class VelriRenQuery : BaseQuery
    {
        #region Constructors
        #region Default
        /// <summary>
        /// Default constructor.
        /// </summary>
        public VelriRenQuery()
        {
            // Unless we construct the Lists on creation, they remain null requiring more effort to populate in the UI.
            Conditions = new List<WhereClause>();
            // Limit and Skip stay null so that no paging is applied unless the user sets them.
            OrderBy = new List<OrderBy>();

            Limit = null;
            Skip = null;
        }
        #endregion Default
        #endregion Constructors
        #region Properties
        #region Download Settings
        /// <summary>
        /// Collection of <see cref="WhereClause"/>s defined by the user to determine which records to export.
        /// </summary>
        /// <value>A <see cref="List{T}"/> containing 0 or more <see cref="WhereClause"/>s.</value>
        [NotifyParentProperty(true)]
        [Category("Download Settings")]
        [DisplayName("Conditions")]
        [Description("You can provide one or more conditions that must be satisfied for data to be returned.")]
        [TypeConverter(typeof(WhereClauseListConverter))]
        public List<WhereClause> Conditions { get; set; }

        /// <summary>
        /// Collection of <see cref="OrderBy"/>s defined by the user to determine the orer in which records should be exported.
        /// </summary>
        /// <value>A <see cref="List{T}"/> containing 0 or more <see cref="OrderBy"/>s.</value>
        [NotifyParentProperty(true)]
        [Category("Download Settings")]
        [DisplayName("Order By")]
        [Description(@"The name of a field(s) which the results should be ordered by.")]
        [TypeConverter(typeof(OrderByListConverter))]
        public List<OrderBy> OrderBy { get; set; }

        /// <summary>
        /// The maximum number of rows that make up the result set
        /// </summary> 
        [Category("Download Settings")]
        [DisplayName("Limit")]
        [Description(@"An integer indicating the maximum number of results that should be returned. \nLimit and Skip are useful in combination for implementing paging.")]
        public int? Limit { get; set; }

        /// <summary>
        /// The index of the first row of the result set in the set of all records matched by the query.
        /// </summary>      
        [Category("Download Settings")]
        [DisplayName("Skip")]
        [Description(@"An integer indicating the number of results that should be skipped before returning data. \nLimit and Skip are useful in combination for implementing paging.")]
        public int? Skip { get; set; }
        #endregion Download Settings
        #endregion Properties
        #region Methods
        #region Overrides
        /// <summary>
        /// Format the SQL-like query from the <see cref="WhereClause"/>s associated with the instance.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the formatted SQL-like query.</returns>
        public override string GenerateQuery()
        {
            return BuildWhereStatement(Conditions);
        }
        /// <summary>
        /// Format the Order By statement from the <see cref="OrderBy"/>s associated with the instance.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the formatted Order By statement.</returns>
        public string GenerateOrderBy()
        {
            // Builds "Field ASC,Other DESC " with a trailing space, or "" when there is no
            // ordering. A sort order that is neither Ascending nor Descending adds no direction.
            StringBuilder builder = new StringBuilder();

            // Only do something if we need to...
            if (OrderBy.Count > 0)
            {
                foreach (OrderBy orderByClummn in OrderBy)
                {
                    builder.Append(orderByClummn.FieldName);
                    switch (orderByClummn.SortOrder)
                    {
                        case SortingEnum.Ascending:
                            builder.Append(" ASC");
                            break;

                        case SortingEnum.Descending:
                            builder.Append(" DESC");
                            break;
                    }
                    builder.Append(",");
                }
                // Drop the trailing comma
                builder.Remove(builder.Length - 1, 1);
                builder.Append(" ");
            }

            return builder.ToString();
        }
        /// <summary>
        /// Returns a fixed display name for the settings.
        /// </summary>
        /// <returns>A <see cref="string"/> naming these settings.</returns>
        public override string ToString()
        {
            return "Custom Export Settings";
        }

        protected override string FormatValue(object value, bool literal)
        {
            DateTime valueAsDate;

            // A date, or a date-like string that writes out its year, is written bracketed as
            // "[2024/01/31 13:05:00]"; parsing uses the current culture. A number or text that only
            // parses as a day and month (12.5, 1/2) keeps its own value.
            if (value != null && DateTime.TryParse(value.ToString(), out valueAsDate) && (value is DateTime || value.ToString().Contains(valueAsDate.Year.ToString())))
            {
                return string.Format("[{0}]", valueAsDate.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                return base.FormatValue(value, literal);
            }
        }
        #endregion Overrides
        #endregion Methods
    }
}
