namespace Quaberia.SAAS.WordPress
{
    /// <summary>
    /// Enumeration representing the how to export data.
    /// </summary>
    public enum ExportTypeEnum
    {
        /// <summary>
        /// Export modified data.
        /// </summary>
        Modified,

        /// <summary>
        /// Export all data.
        /// </summary>
        All
    }
}
