namespace Lorletor.Numeric
{
    /// <summary>
    /// Specifies the boundary type to use for the NumericRange.
    /// </summary>
    public enum NumericRangeBoundaryType
    {
        /// <summary>
        /// Indicates that the range boundary does not include the value specified.
        /// </summary>
        Exclusive,

        /// <summary>
        /// Indicates that the range boundary includes the value specified.
        /// </summary>
        Inclusive
    }
}
