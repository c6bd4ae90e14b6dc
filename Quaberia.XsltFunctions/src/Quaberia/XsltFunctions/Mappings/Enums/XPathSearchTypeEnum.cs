namespace Quaberia.XsltFunctions.Mappings.Enums
{
    /// <summary>
    /// Defines how the result should be returned (first element or last element, possibly with traversable names)
    /// </summary>
    public enum XPathSearchTypeEnum
    {
        /// <summary>
        /// The first element matching the path
        /// </summary>
        First,

        /// <summary>
        /// The last element matching the path
        /// </summary>
        Last,

        /// <summary>
        /// The count of all elements matching the path
        /// </summary>
        Count,

        /// <summary>
        /// Sum of all values
        /// </summary>
        Sum
    }
}
