namespace Quaberia.Core.Interfaces
{
    using System.Data.Common;
    using Quaberia.Core.Database;

    /// <summary>
    /// Contract for a database factory
    /// </summary>
    public interface IDatabaseFactory<T> where T : BaseDatabase
    {
        /// <summary>
        /// Create the database
        /// </summary>
        /// <returns>The database</returns>
        T Create();

        /// <summary>
        /// Create the database
        /// </summary>
        /// <param name="connection">The database connection</param>
        /// <returns>The database</returns>
        T Create(DbConnection connection);

        /// <summary>
        /// Create the database
        /// </summary>
        /// <param name="connection">The connection</param>
        /// <param name="allowIdentityInsert">Whether identity insert is enabled</param>
        /// <returns>The database</returns>
        T Create(DbConnection connection, bool allowIdentityInsert);
    }
}
