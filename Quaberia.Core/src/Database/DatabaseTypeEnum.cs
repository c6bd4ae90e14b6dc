namespace Quaberia.Core.Database
{
    /// <summary>
    /// Kinds of internal storage database; not the same as the Connections enum of the same name.
    /// </summary>
    public enum DatabaseTypeEnum
    {
        /// <summary>
        /// Microsoft SQL Compact
        /// </summary>
        SqlCe,

        /// <summary>
        /// Microsoft SQL Server
        /// </summary>
        SqlServer,

        /// <summary>
        /// SQLite
        /// </summary>
        SQLite
    }
}
