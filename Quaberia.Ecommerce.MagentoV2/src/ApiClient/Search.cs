using System;
using Quaberia.Core.Objects;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.MagentoV2.TypeConverters;

namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    /// <summary>
    /// Search request body; the property names keep the shop's snake_case field names because they
    /// are serialized as they stand.
    /// </summary>
    public class SearchCriteria
    {
        public List<FilterGroup> filter_groups { get; set; }
        public int current_page { get; set; }
        public int page_size { get; set; }
        public List<SortOrder> sort_orders { get; set; }

        public SearchCriteria()
        {
            filter_groups = new List<FilterGroup>();
            current_page = 1;
            page_size = Consts.Default.PageSize;
            sort_orders = new List<SortOrder>();
        }

        public override string ToString()
        {
            return ToString(true);
        }

        /// <summary>
        /// Filter groups are joined with AND and the filters inside a group with OR, for example
        /// "(a OR b) AND (c)".
        /// </summary>
        public string ToString(bool uiMode)
        {

            if (filter_groups != null && filter_groups.Count > 0)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                for (int c = 0; c < filter_groups.Count; c++)
                {
                    if (c != 0)
                        builder.Append(" AND ");
                    builder.AppendFormat("({0})", filter_groups[c].ToString(uiMode));
                }
                return builder.ToString();
            }
            else return "No filter groups";
        }
    }

    [Serializable]
    public class FilterGroup : ICloneable
    {
        [Category("Filter Group Settings")]
        [DisplayName("Filters")]
        [Description("The list of filters in this group. The filters will be combined using OR.")]
        [TypeConverter(typeof(FilterListConverter))]
        public List<Filter> filters { get; set; }

        public FilterGroup()
        {
            filters = new List<Filter>();
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool uiMode)
        {
            if (filters != null && filters.Count > 0)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                for (int c = 0; c < filters.Count; c++)
                {
                    if (c != 0)
                        builder.Append(" OR ");
                    builder.Append(filters[c].ToString(uiMode));
                }
                return builder.ToString();
            }
            else return "No filters";
        }

        /// <summary>
        /// Clones the filter list through CloneList, so the copy does not share the list instance
        /// with the original.
        /// </summary>
        public object Clone()
        {
            return new FilterGroup()
            {
                filters = filters.CloneList()
            };
        }
    }

    [Serializable]
    public class Filter : ICloneable
    {
        /// <summary>
        /// The lowercase field and value properties are hidden from the property grid, which shows
        /// the QuaberiaObject versions Field and Value instead.
        /// </summary>
        [Category("Filter Settings")]
        [DisplayName("Field")]
        [Description("The name of the field to filter on.")]
        [Browsable(false)]
        public string field { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Field")]
        [Description("The name of the field to filter on.")]
        public QuaberiaObject Field { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Value")]
        [Description("The value to filter on.")]
        [Browsable(false)]
        public string value { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Value")]
        [Description("The value to filter on.")]
        public QuaberiaObject Value { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Condition")]
        [Description("The condition for the filter.")]
        [JsonIgnore]
        public ConditionTypeEnum condition_type_enum { get; set; }

        /// <summary>
        /// This string form is the one serialized, because condition_type_enum is excluded from
        /// JSON.
        /// </summary>
        [Browsable(false)]
        public string condition_type
        {
            get => condition_type_enum.ToMagentoString();
            set => condition_type_enum = value.ToConditionTypeEnum();
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public string ToString(bool uiMode)
        {
            // With uiMode false, Value is cast to string instead of being formatted through its
            // ToString.
            if (uiMode)
                return $@"{Field} {condition_type_enum.ToSqlString()} {Value}";
            
            return $@"{Field} {condition_type_enum.ToSqlString()} {(string)Value}";
        }

        public object Clone()
        {
            return this.Clone<Filter>();
        }

        public Filter()
        {
            Field = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Value = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
    }

    [Serializable]
    public class SortOrder
    {
        public string field { get; set; }
        /// <summary>
        /// A short value carried as the sort direction.
        /// </summary>
        public short direction { get; set; }
    }
    
    public enum ConditionTypeEnum
    {
        Equal,
        NotEqual,
        Like,
        In,
        NotIn,
        Null,
        NotNull,
        GreaterThan,
        LessThan,
        GreaterThanOrEqual,
        LessThanOrEqual
    }
}
