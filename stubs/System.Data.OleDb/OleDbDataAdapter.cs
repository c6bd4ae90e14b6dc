// Stand-in for System.Data.OleDb's data adapter on the Excel providers (see OleDbConnection.cs).
// Fill runs "SELECT * FROM [table]" on the worksheet the table names. As the providers do with
// IMEX=1, every column is read as text and an empty cell is DBNull; columns are named by the
// header row (HDR=Yes, an empty header becomes F and its position) or F1, F2 ... (HDR=No).
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand _command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _command = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            var match = Regex.Match(_command.CommandText, @"^\s*SELECT\s+\*\s+FROM\s+\[(.+)\]\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new InvalidOperationException($"The command '{_command.CommandText}' is not supported; only SELECT * FROM [table] is.");
            }
            string table = match.Groups[1].Value.Trim('\'').TrimEnd('$');
            var connection = _command.Connection;
            var sheet = connection.Sheets.Find(s => OleDbConnection.TableName(s.Key) == table);
            if (sheet.Value == null)
            {
                throw new InvalidOperationException($"The Microsoft Access database engine could not find the object '{match.Groups[1].Value}'.");
            }

            var rows = sheet.Value;
            int width = 0;
            rows.ForEach(r => width = Math.Max(width, r.Length));
            int first = connection.Headers && rows.Count > 0 ? 1 : 0;
            for (int c = dataTable.Columns.Count; c < width; c++)
            {
                string name = first == 1 ? Text(c < rows[0].Length ? rows[0][c] : null) : null;
                dataTable.Columns.Add(string.IsNullOrEmpty(name) ? "F" + (c + 1) : name, typeof(string));
            }
            for (int r = first; r < rows.Count; r++)
            {
                var values = new object[dataTable.Columns.Count];
                for (int c = 0; c < values.Length; c++)
                {
                    values[c] = (object)Text(c < rows[r].Length ? rows[r][c] : null) ?? DBNull.Value;
                }
                dataTable.Rows.Add(values);
            }
            return rows.Count - first;
        }

        private static string Text(object value)
        {
            return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
