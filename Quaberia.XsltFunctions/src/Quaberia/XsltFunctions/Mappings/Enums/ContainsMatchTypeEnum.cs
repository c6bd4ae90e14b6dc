namespace Quaberia.XsltFunctions.Mappings.Enums
{
    /// <summary>
    /// Defines what will be done with a field that was mapped with the contains function.
    /// MappingContainsValue - the given value will be replaced with the mapping value, if the value contains the mapping
    /// ValueContainsMapping - the given value will be replaced with the mapping value if the mapping contains the given value
    /// </summary>
    public enum ContainsMatchTypeEnum
    {
        /// <summary>
        /// Checks whether the input value contains the mapping text.
        /// </summary>
        MappingContainsValue,
        /// <summary>
        /// Checks whether the mapping text contains the input value.
        /// </summary>
        ValueContainsMapping
    }
}
