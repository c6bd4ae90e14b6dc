namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Objects
{
    /// <summary>
    /// This enum represents the Export Options setting for the Export queue.
    /// </summary>
    public enum ExportTypeEnum
    {
        /// <summary>
        /// This option indicates that Quaberia will export all records.
        /// </summary>
        All,

        /// <summary>
        /// This option indicates that Quaberia will export only new/modified records since the last export.
        /// </summary>
        Modified,
    }
}
