#region

using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.TypeConverters;
using Quaberia.VelriRen.RestApiClient;

#endregion

namespace Quaberia.VelriRen.Tasks.Rest.Settings
{
    /// <summary>
    ///     Where settings for VelriRen Manage tasks
    /// </summary>
    [DisplayName("Where Settings")]
    [Description("Specify conditions to filter the results returned by the task.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WhereSettings
    {
        /// <summary>
        /// Filters the results returned by that API, based on the value of one or more fields.
        /// </summary>
        [DisplayName("Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> Conditions { get; set; }

        /// <summary>
        /// Filters the results returned by that API, based on the value of one or more fields listed within an array.
        /// </summary>
        [DisplayName("Child Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more fields listed within an array.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> ChildConditions { get; set; }

        /// <summary>
        /// Filters the results returned by that API, based on the value of one or more custom fields.
        /// </summary>
        [DisplayName("Custom Field Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more custom fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> CustomFieldConditions { get; set; }


        /// <summary>
        ///     Default constructor
        /// </summary>
        public WhereSettings()
        {
            Conditions = new List<Condition>();
            ChildConditions = new List<Condition>();
            CustomFieldConditions = new List<Condition>();
        }

        /// <summary>
        ///     ToString method
        /// </summary>
        /// <returns>text</returns>
        public override string ToString()
        {
            // Sums all three lists; none of them may be null, although the public setters allow
            // it.
            int count = Conditions.Count + ChildConditions.Count + CustomFieldConditions.Count;
            // Singular only when exactly one, e.g. "1 condition", "0 conditions", "3 conditions".
            return $"{count} condition{(count != 1 ? "s" : string.Empty)}";
        }
    }
}
