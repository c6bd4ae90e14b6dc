// Stands in for the company data files that the Sage 50 (UK) Data Objects read and write: one SQLite
// file, company.db, in the company's data folder, with a table per record type named as Sage's ODBC
// driver names it (SALES_LEDGER, STOCK, INVOICE, ...), so that what the data objects post can be read
// back through them and through ODBC. A column is added the first time a field of that name is written.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace SageDataObject120
{
    internal class Store : IDisposable
    {
        public const string FileName = "company.db";

        private readonly SQLiteConnection _db;
        private readonly Dictionary<string, HashSet<string>> _columns = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        public Store(string dataPath)
        {
            _db = new SQLiteConnection("Data Source=" + Path.Combine(dataPath, FileName) + ";Pooling=False");
            _db.Open();
            // Every company has all the tables, empty or not.
            foreach (string table in Schema.Tables.Keys)
            {
                Columns(table);
            }
        }

        public void Dispose()
        {
            _db.Dispose();
        }

        /// <summary>The columns of a table, creating the table when it does not exist yet.</summary>
        public HashSet<string> Columns(string table)
        {
            HashSet<string> columns;
            if (!_columns.TryGetValue(table, out columns))
            {
                string layout;
                string columns0 = Schema.Tables.TryGetValue(table, out layout)
                    ? string.Concat(layout.Split(',').Select(c => c.Trim()).Select(c => ", " + c + (c.EndsWith(" VARCHAR") ? " NOT NULL DEFAULT ''" : c.EndsWith(" TIMESTAMP") ? string.Empty : " NOT NULL DEFAULT 0")))
                    : string.Empty;
                Execute("CREATE TABLE IF NOT EXISTS " + table + " (RECORD_NUMBER INTEGER PRIMARY KEY" + columns0 + ")");
                columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (var command = new SQLiteCommand("PRAGMA table_info(" + table + ")", _db))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(reader.GetString(1));
                    }
                }
                _columns[table] = columns;
            }
            return columns;
        }

        /// <summary>Adds a column for a field the first time a value is written to it, typed after the value.</summary>
        private void EnsureColumn(string table, string column, object value)
        {
            var columns = Columns(table);
            if (!columns.Contains(column))
            {
                string type = value is DateTime ? "TIMESTAMP" : value is string ? "VARCHAR" : value is double || value is float || value is decimal ? "DOUBLE" : "INTEGER";
                Execute(string.Format("ALTER TABLE {0} ADD COLUMN {1} {2}", table, column, type));
                columns.Add(column);
            }
        }

        public List<Dictionary<string, object>> Select(string table, string where = null, params object[] values)
        {
            Columns(table);
            var rows = new List<Dictionary<string, object>>();
            using (var command = Command("SELECT * FROM " + table + (where != null ? " WHERE " + where : string.Empty) + " ORDER BY RECORD_NUMBER", values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Each value as it is stored, whatever type its column was declared with.
                        switch (reader.GetFieldAffinity(i))
                        {
                            case TypeAffinity.Null: row[reader.GetName(i)] = null; break;
                            case TypeAffinity.Int64: row[reader.GetName(i)] = reader.GetInt64(i); break;
                            case TypeAffinity.Double: row[reader.GetName(i)] = reader.GetDouble(i); break;
                            case TypeAffinity.Text: row[reader.GetName(i)] = reader.GetString(i); break;
                            default: row[reader.GetName(i)] = reader.GetValue(i); break;
                        }
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>Inserts (recordNumber null) or updates a row; returns its record number.</summary>
        public long Write(string table, long? recordNumber, IDictionary<string, object> values)
        {
            var set = values.Where(v => !string.Equals(v.Key, "RECORD_NUMBER", StringComparison.OrdinalIgnoreCase) && v.Value != null).ToList();
            foreach (var pair in set)
            {
                EnsureColumn(table, pair.Key, pair.Value);
            }
            // Text is kept without the spaces that pad Sage's fixed-width fields, as its ODBC driver gives it.
            var parameters = set.Select(v => v.Value is DateTime ? ((DateTime)v.Value).ToString("yyyy-MM-dd HH:mm:ss") : v.Value is string ? ((string)v.Value).TrimEnd() : v.Value).ToArray();
            if (recordNumber == null)
            {
                string sql = set.Count == 0 ? "INSERT INTO " + table + " DEFAULT VALUES"
                    : string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, string.Join(",", set.Select(v => v.Key)), string.Join(",", set.Select((v, i) => "@p" + i)));
                using (var command = Command(sql, parameters))
                {
                    command.ExecuteNonQuery();
                }
                return _db.LastInsertRowId;
            }
            if (set.Count > 0)
            {
                string sql = string.Format("UPDATE {0} SET {1} WHERE RECORD_NUMBER = {2}", table, string.Join(",", set.Select((v, i) => v.Key + " = @p" + i)), recordNumber.Value);
                using (var command = Command(sql, parameters))
                {
                    command.ExecuteNonQuery();
                }
            }
            return recordNumber.Value;
        }

        public void Delete(string table, long recordNumber)
        {
            Execute("DELETE FROM " + table + " WHERE RECORD_NUMBER = " + recordNumber);
        }

        /// <summary>The highest number held in a numeric column, or 0.</summary>
        public long Max(string table, string column)
        {
            if (!Columns(table).Contains(column))
            {
                return 0;
            }
            using (var command = Command("SELECT MAX(CAST(" + column + " AS INTEGER)) FROM " + table))
            {
                object result = command.ExecuteScalar();
                return result == null || result is DBNull ? 0 : Convert.ToInt64(result);
            }
        }

        private void Execute(string sql)
        {
            using (var command = new SQLiteCommand(sql, _db))
            {
                command.ExecuteNonQuery();
            }
        }

        private SQLiteCommand Command(string sql, params object[] values)
        {
            var command = new SQLiteCommand(sql, _db);
            for (int i = 0; values != null && i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }
    }
}
