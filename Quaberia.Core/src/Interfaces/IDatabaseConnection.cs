namespace Quaberia.Core.Interfaces
{
    using System.Data.Common;
    using Quaberia.Core.Connections;

    /// <summary>
    /// Contract for a database connection that a task can use.
    /// </summary>
    public interface IDatabaseConnection
    {
        /// <summary>
        /// Returns the connection string
        /// </summary>
        string ConnectionString { get; }

        /// <summary>
        /// Returns the underlying database connection or null
        /// </summary>
        DbConnection DbConnection { get; }

        /// <summary>
        /// Returns the type of the connection
        /// </summary>
        DatabaseTypeEnum DbType { get; }

        /// <summary>
        /// Name of the connection type.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Tests the connection
        /// </summary>
        /// <param name="errorMsg">Error message on failure</param>
        /// <returns>Returns false on failure</returns>
        bool TestConnection(out string errorMsg);
    }
}
