namespace Quaberia.XsltFunctions.Mappings.Enums
{
    /// <summary>
    /// Defines whether a mapped value should be treated as the FROM or the TO value
    /// </summary>
    public enum MatchTypeEnum
    {
        /// <summary>
        /// The mapped value is the FROM value (if it matches the input value, we replace it with TO)
        /// </summary>
        From,

        /// <summary>
        /// The mapped value is the TO (the input value will be replaced with this value if a match was found for the FROM)
        /// </summary>
        To
    }
}
