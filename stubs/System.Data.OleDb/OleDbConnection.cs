// Stand-in for the Excel OLE DB providers (Microsoft.ACE.OLEDB.12.0, Microsoft.Jet.OLEDB.4.0) behind
// System.Data.OleDb, which Mono does not implement and no registry serves. Its files are compiled
// into the part that uses them, where they take the place of the framework's OleDb types.
// Open reads every worksheet of the workbook named by Data Source (.xlsx or .xls, through
// ExcelDataReader); HDR in Extended Properties says whether a sheet's first row holds column names.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using ExcelDataReader;

namespace System.Data.OleDb
{
    internal sealed class OleDbConnection
    {
        private readonly string _dataSource;

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            _dataSource = (string)builder["Data Source"];
            // Extended Properties hold "Excel 12.0 Xml;HDR=Yes;IMEX=1": the first part has no value.
            string properties = builder.ContainsKey("Extended Properties") ? (string)builder["Extended Properties"] : string.Empty;
            Headers = !Array.Exists(properties.Split(';'), p => p.Replace(" ", string.Empty).Equals("HDR=No", StringComparison.OrdinalIgnoreCase));
        }

        public ConnectionState State { get; private set; }

        internal bool Headers { get; }

        /// <summary>The worksheets in workbook order, each as its rows of cell values.</summary>
        internal List<KeyValuePair<string, List<object[]>>> Sheets { get; } = new List<KeyValuePair<string, List<object[]>>>();

        public void Open()
        {
            Sheets.Clear();
            using (var stream = File.Open(_dataSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }
                        rows.Add(values);
                    }
                    Sheets.Add(new KeyValuePair<string, List<object[]>>(reader.Name, rows));
                }
                while (reader.NextResult());
            }
            State = ConnectionState.Open;
        }

        public void Close()
        {
            State = ConnectionState.Closed;
        }

        /// <summary>
        /// "Tables" lists each worksheet as the driver names it: the sheet name with '.' as '#' and
        /// '`' or '!' as '_', ending in '$', in single quotes when it holds a character other than a
        /// letter, digit or underscore.
        /// </summary>
        public DataTable GetSchema(string collectionName)
        {
            var schema = new DataTable(collectionName);
            schema.Columns.Add("TABLE_NAME", typeof(string));
            foreach (var sheet in Sheets)
            {
                string name = TableName(sheet.Key) + "$";
                bool special = false;
                foreach (char c in sheet.Key)
                {
                    special |= !char.IsLetterOrDigit(c) && c != '_';
                }
                schema.Rows.Add(special ? "'" + name + "'" : name);
            }
            return schema;
        }

        internal static string TableName(string sheetName)
        {
            return sheetName.Replace('.', '#').Replace('`', '_').Replace('!', '_');
        }
    }
}
