namespace Quaberia.Core.Objects
{
    /// <summary>
    /// The type of log entry.
    /// </summary>
    public enum LogTypeEnum
    {
        /// <summary>
        /// Info
        /// </summary>
        Info,

        /// <summary>
        /// Debug
        /// </summary>
        Debug,

        /// <summary>
        /// Warning
        /// </summary>
        Warning,

        /// <summary>
        /// Error
        /// </summary>
        Error
    }
}
