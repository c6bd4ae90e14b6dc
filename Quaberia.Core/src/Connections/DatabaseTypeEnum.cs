namespace Quaberia.Core.Connections
{
    /// <summary>
    /// Kinds of external database connection; its name is the same as
    /// Quaberia.Core.Database.DatabaseTypeEnum.
    /// </summary>
    public enum DatabaseTypeEnum
    {
        /// <summary>
        /// Microsoft SQL Server client.
        /// </summary>
        MsSql,
        /// <summary>
        /// ODBC.
        /// </summary>
        Odbc,
        /// <summary>
        /// OLE DB.
        /// </summary>
        OleDb,
        /// <summary>
        /// SQLite.
        /// </summary>
        SQLite
    }
}
