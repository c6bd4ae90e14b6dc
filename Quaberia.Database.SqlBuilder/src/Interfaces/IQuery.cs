namespace Quaberia.Database.SqlBuilder.Interfaces
{
    /// <summary>
    /// Query should declare a function to convert itself to a SQL query.
    /// </summary>
    public interface IQuery
    {
        /// <summary>
        /// Generates the SQL request from the actual query parameters and clauses.
        /// </summary>
        /// <returns>The SQL query.</returns>
        string GenerateQuery();
    }
}
