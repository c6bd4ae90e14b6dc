/*
 * Holds the ODBC module's system name, task display names and help-page paths.
 */
namespace Quaberia.Database.Odbc
{
    internal static class Consts
    {
        internal const string SystemName = "ODBC";

        internal static class Task
        {
            internal const string OdbcExecute = "ODBC Execute";
            internal const string OdbdExecuteScalar = "ODBC Execute Scalar";
            internal const string OdbcRepeater = "ODBC Repeater";
            internal const string OdbcSelect = "ODBC Select";
        }

        /// <summary>
        /// Relative help paths; each one is used by a HelpLink attribute on a task or on
        /// OdbcConnectionString.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "database/odbc-connection.html";
            internal const string OdbcExecute = "database/odbc-execute.html";
            internal const string OdbdExecuteScalar = "database/odbc-execute-scalar.html";
            internal const string OdbcRepeater = "database/odbc-repeater.html";
            internal const string OdbcSelect = "database/odbc-select.html";
        }
    }
}
