/*
 * Lists the filter operators as enum members named after the operator tokens, each with a
 * Description giving a readable label, and attaches EnumTypeConverter as its type converter.
 */
using System.ComponentModel;
using Quaberia.Core.TypeConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// Valid operators for filtering in HubSpot CRM.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum FilterOperatorEnum
    {
        [Description("Less Than")]
        LT,
        [Description("Less Than Or Equal")]
        LTE,
        [Description("Greater Than")]
        GT,
        [Description("Greater Than Or Equal")]
        GTE,
        [Description("Equals")]
        EQ,
        [Description("Not Equal")]
        NEQ,
        /// <summary>
        /// Member order sets the underlying integers, starting at LT as 0, so reordering changes
        /// any value stored as a number.
        /// </summary>
        [Description("Between")]
        BETWEEN,
        [Description("In")]
        IN,
        [Description("Not In")]
        NOT_IN,
        /// <summary>
        /// Here the labels differ from the names: HAS_PROPERTY reads "Has Value" and
        /// NOT_HAS_PROPERTY reads "Has No Value".
        /// </summary>
        [Description("Has Value")]
        HAS_PROPERTY,
        [Description("Has No Value")]
        NOT_HAS_PROPERTY,
        [Description("Contains Token")]
        CONTAINS_TOKEN,
        [Description("Does Not Contain Token")]
        NOT_CONTAINS_TOKEN
    }
}
