namespace Quaberia.XsltFunctions.Mappings.Enums
{
    /// <summary>
    /// Comparison used to decide whether a mapping entry matches the input value.
    /// </summary>
    public enum ValueMatchTypeEnum
    {
        /// <summary>
        /// If the value exists, match it
        /// </summary>
        Exists,

        /// <summary>
        /// If the value does NOT exist, match it
        /// </summary>
        NotExists,

        /// <summary>
        /// If it equals the value, it is a match
        /// </summary>
        Equals,

        /// <summary>
        /// if the mapping contains the value, it is a match (supported only for strings)
        /// </summary>
        Contains,

        /// <summary>
        /// If the value is greater than the other value (numbers and dates only), it is a match
        /// </summary>
        GreaterThan,

        /// <summary>
        /// If the value is greater than or equal than the other value, it is a match
        /// </summary>
        GreaterThanOrEqualTo,

        /// <summary>
        /// If the value is less than the other value, it is a match
        /// </summary>
        LessThan,

        /// <summary>
        /// If the value is less than or equal to the other value, it is a match
        /// </summary>
        LessThanOrEqualTo
    }
}
