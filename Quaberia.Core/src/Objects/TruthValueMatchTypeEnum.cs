/*
 * Comparison kinds for matching a truth field value, including null and not-null tests.
 */
namespace Quaberia.Core.Objects
{
    using System;

    [Serializable]
    public enum TruthValueMatchTypeEnum
    {
        Equals,

        Contains,

        GreaterThan,

        GreaterThanOrEqualTo,

        LessThan,

        LessThanOrEqualTo,

        IsNull,

        IsNotNull
    }
}
