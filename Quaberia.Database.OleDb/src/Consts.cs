using Quaberia.Core;

namespace Quaberia.Database.OleDb
{
    /// <summary>
    /// Constants for the classes in the OleDb assembly
    /// </summary>
    static class Consts // do this here because it is common to all Tasks
    {
        /// <summary>
        /// The name of the system for the tasks
        /// </summary>
        internal const string SystemName = "OLEDB";

        /// <summary>
        /// Display names for the tasks; the repeater, execute, scalar and select tasks set their
        /// Name from these.
        /// </summary>
        internal static class Task
        {
            internal const string OleDbExecute = "OLEDB Execute";
            internal const string OleDbExecuteScalar = "OLEDB Execute Scalar";
            internal const string OleDbRepeater = "OLEDB Repeater";
            internal const string OleDbSelect = "OLEDB Select";
        }

        /// <summary>
        /// Help pages, relative to the help root. The Connection entry matches the literal used on
        /// OleDbConnectionString, so a change must be made in both places.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "database/oledb-connection.html";
            internal const string OleDbExecute = "database/oledb-execute.html";
            internal const string OleDbExecuteScalar = "database/oledb-execute-scalar.html";
            internal const string OleDbRepeater = "database/oledb-repeater.html";
            internal const string OleDbSelect = "database/oledb-select.html";
        }
    }
}
