// Stand-in for System.Data.OleDb's command on the Excel providers (see OleDbConnection.cs): it
// holds the "SELECT * FROM [Sheet$]" text that OleDbDataAdapter runs on the open workbook.
using System.Data;

namespace System.Data.OleDb
{
    internal sealed class OleDbCommand
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        internal OleDbConnection Connection { get; }
    }
}
