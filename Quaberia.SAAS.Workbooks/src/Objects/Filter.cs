/*
 * Holds filter conditions and export-type settings for reading records, and turns them into three
 * parallel string lists: field names, comparison operators and values. Each Filter adds one entry
 * to every list, in list order. A New or Modified export then appends one more entry per list for
 * its date condition, unless a filter on that date field already exists. Entries belong together
 * by index, so the three Get methods must keep the same order and count.
 */
using System.ComponentModel;
using System.Globalization;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbooks.Enums;
using Quaberia.SAAS.Workbooks.Extensions;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class Filter
    {
        [DisplayName("Field")]
        [Description("The name of the field you would like to filter on.")]
        public QuaberiaObject Field { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [DisplayName("Comparison")]
        [Description("The operator to use when filtering, e.g name eq 'Quaberia Software'")]
        public ComparisonType Comparison { get; set;} = ComparisonType.Equals;

        [DisplayName("Value")]
        [Description("The value you would like to filter.")]
        public QuaberiaObject Value { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);
    }

    public class FilterSettings
    {
        [TypeConverter(typeof(Quaberia.SAAS.Workbooks.TypeConverters.FilterListConverter))]
        [DisplayName("Filters")]
        [Description("Optionally filter the records returned from the Workbooks API.")]
        public System.Collections.Generic.List<Filter> Filters { get; set; } = new System.Collections.Generic.List<Filter>();

        [DisplayName("Export Type")]
        [Description("Optionally export new, modified or all records from Workbooks.")]
        public Quaberia.SAAS.Workbooks.Enums.ExportType ExportType { get; set; } = ExportType.All;

        [DisplayName("Created Since")]
        [Description("When the 'Export Type' option is set to 'New', filter out records created before this date.")]
        public System.DateTime CreatedSince { get; set; } = System.DateTime.Now.AddDays(-1);

        [DisplayName("Updated Since")]
        [Description("When the 'Export Type' is set to 'Modified', filter out records updated before this date.")]
        public System.DateTime UpdatedSince { get; set; } = System.DateTime.Now.AddDays(-1);

        public override string ToString()
        {
            var str = $"{Filters.Count} filter";

            if (Filters.Count != 1)
                str += "s";

            str += " applied";

            return str;
        }

        /// <summary>
        /// Example: two filters on name and status with export type New and no created_at filter
        /// give "name", "status", "created_at".
        /// </summary>
        public System.Collections.Generic.List<string> GetFields()
        {
            var f = new System.Collections.Generic.List<string>();

            if (System.Linq.Enumerable.Any(Filters))
            {
                f.AddRange(System.Linq.Enumerable.Select(Filters, filter => filter.Field.ToString()));
            }

            // Export type All adds nothing here; New adds created_at and Modified adds updated_at,
            // each only if a filter has not already named it.
            if (ExportType != ExportType.All)
            {
                if (ExportType == ExportType.New && !f.Contains("created_at"))
                {
                    f.Add("created_at");
                }
                else if (ExportType == ExportType.Modified && !f.Contains("updated_at"))
                {
                    f.Add("updated_at");
                }
            }

            return f;
        }

        public System.Collections.Generic.List<string> GetComparisons()
        {
            var f = new System.Collections.Generic.List<string>();

            if (System.Linq.Enumerable.Any(Filters))
            {
                f.AddRange(System.Linq.Enumerable.Select(Filters, filter => filter.Comparison.GetComparisonOperator()));
            }

            if (ExportType != ExportType.All)
            {
                // && binds tighter than ||, so this reads as (New without a created_at filter) or
                // (Modified without an updated_at filter). The added date condition always uses
                // the greater-than operator.
                if (ExportType == ExportType.New && !System.Linq.Enumerable.Any(Filters, filter => filter.Field == "created_at") || ExportType == ExportType.Modified && !System.Linq.Enumerable.Any(Filters, filter => filter.Field == "updated_at"))
                {
                    f.Add(ComparisonTypeExtensions.GetComparisonOperator(ComparisonType.GreaterThan));
                }
            }

            return f;
        }

        public System.Collections.Generic.List<string> GetValues()
        {
            var f = new System.Collections.Generic.List<string>();

            if (System.Linq.Enumerable.Any(Filters))
            {
                foreach (var filter in Filters)
                {
                    // Comparisons that test a state rather than compare against a value still get
                    // an empty entry, so the values list stays aligned by index with the fields
                    // and comparisons lists.
                    switch (filter.Comparison)
                    {
                        case ComparisonType.IsNull:
                        case ComparisonType.IsNotNull:
                        case ComparisonType.IsEmpty:
                        case ComparisonType.IsNotEmpty:
                        case ComparisonType.IsBlank:
                        case ComparisonType.IsNotBlank:
                        case ComparisonType.IsTrue:
                        case ComparisonType.IsFalse:
                        case ComparisonType.IsNotFalse:
                            f.Add("");
                            break;
                        default:
                            f.Add(filter.Value);
                            break;
                    }
                }
            }

            if (ExportType == ExportType.New && !System.Linq.Enumerable.Any(Filters, filter => filter.Field == "created_at"))
            {
                // The cutoff is converted to UTC and written to the second with no offset suffix.
                // The invariant culture keeps the format from following the machine's locale.
                f.Add(CreatedSince.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            }
            else if (ExportType == ExportType.Modified && !System.Linq.Enumerable.Any(Filters, filter => filter.Field == "updated_at"))
            {
                f.Add(UpdatedSince.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            }

            return f;
        }
    }
}
