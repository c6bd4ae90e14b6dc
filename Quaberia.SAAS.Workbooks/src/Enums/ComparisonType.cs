/*
 * Lists the filter operators; each member carries a DescriptionAttribute holding the short token
 * used in filter expressions. The extension methods read these tokens to turn a member into its
 * token and a token back into a member. Members take implicit values from 0 upward, so reordering
 * them changes their numeric values.
 */
using System.ComponentModel;

namespace Quaberia.SAAS.Workbooks.Enums
{
    public enum ComparisonType
    {
        [Description("bg")]
        BeginsWith,
        [Description("nbg")]
        DoesNotBeginWith,
        [Description("blank")]
        IsBlank,
        [Description("not_blank")]
        IsNotBlank,
        [Description("null")]
        IsNull,
        [Description("not_null")]
        IsNotNull,
        [Description("empty")]
        IsEmpty,
        [Description("not_empty")]
        IsNotEmpty,
        [Description("ct")]
        Contains,
        [Description("nct")]
        DoesNotContain,
        /// <summary>
        /// This member is Consts.Defaults.Comparison; its name differs from its token, so "equals"
        /// and "eq" both parse to it.
        /// </summary>
        [Description("eq")]
        Equals,
        [Description("neq")]
        DoesNotEqual,
        [Description("xeq")]
        At,
        /// <summary>
        /// Tokens like "false" and "true" are not member names, so they only resolve through the
        /// Description lookup.
        /// </summary>
        [Description("false")]
        IsFalse,
        [Description("true")]
        IsTrue,
        [Description("not_false")]
        IsNotFalse,
        [Description("ge")]
        GreaterThanOrEqualTo,
        [Description("gt")]
        GreaterThan,
        [Description("le")]
        LessThanOrEqualTo,
        [Description("lt")]
        LessThan,
        [Description("ge_today")]
        GreaterThanOrEqualToToday,
        [Description("gt_today")]
        GreaterThanToday,
        [Description("le_today")]
        LessThanOrEqualToToday,
        [Description("lt_today")]
        LessThanToday,
        [Description("today")]
        Today
    }
}
