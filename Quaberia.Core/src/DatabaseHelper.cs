/*
 * Runs SQL through ADO.NET providers, either on one process-wide connection kept in static fields
 * or on a connection the caller passes in, and returns scalars, readers and DataTables.
 * OpenConnection stores both the connection string and the connection object. Most
 * shared-connection methods build their command through CreateCommand, which first reopens a
 * closed connection from that stored string. The DbConnection overloads build commands with named
 * parameters and choose the data adapter from the command's runtime type. The last two methods
 * work as a pair: CreateParameterFile writes one column's values to a file as a comma list, and
 * ProcessParameterFile puts a file's text or a static value in place of the @@params token in a
 * query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.Core
{
    #region Namespace: Quaberia.Core.Helpers
    namespace Helpers
    {
        /// <summary>
        /// Holds one shared connection for the whole process; opening another connection replaces
        /// it. The members that take a DbConnection run on that connection instead.
        /// </summary>
        public static class DatabaseHelper
        {
            /// <summary>
            /// CloseConnection closes this object but keeps it in the field, so CreateCommand can
            /// reopen the same object later.
            /// </summary>
            private static DbConnection _connection;
            /// <summary>
            /// Holds the last string given to OpenConnection; ReopenConnection puts it back on the
            /// existing connection object.
            /// </summary>
            private static string _connectionString;

            public static bool HasConnection
            {
                // Any state other than Closed counts as present, including Connecting and Broken.
                get { return _connection != null && _connection.State != System.Data.ConnectionState.Closed; }
            }

            public static bool HasConnectionString
            {
                get { return !string.IsNullOrEmpty(_connectionString); }
            }

            public static void OpenConnection<T>(string connectionString) where T : DbConnection, new()
            {
                // The string is stored even when the existing connection is reused, so a later
                // reopen uses the latest value.
                _connectionString = connectionString;

                // The current connection is kept only when it is open, of exactly type T and has
                // the same string. Any difference closes it and opens a new T, so a second call
                // with the same arguments does not open again.
                if (!HasConnection || _connection.GetType() != typeof(T) || !_connection.ConnectionString.Equals(connectionString))
                {
                    if (_connection != null)
                    {
                        _connection.Close();
                        _connection = null;
                    }

                    _connection = new T();
                    _connection.ConnectionString = connectionString;
                    _connection.Open();
                }
            }

            public static void ReopenConnection()
            {
                // This reuses the existing object and does not create one, so OpenConnection must
                // have run at least once.
                _connection.ConnectionString = _connectionString;
                _connection.Open();
            }

            public static void CloseConnection()
            {
                if (HasConnection)
                {
                    _connection.Close();
                }
            }

            public static DbCommand CreateCommand(string query, int timeout = -1)
            {
                // This throws only when there is neither a live connection nor a stored string.
                // With a string but a closed connection it reopens first, so queries still work
                // after CloseConnection.
                if (!HasConnection && !HasConnectionString)
                {
                    throw new Exception("No connection to database.");
                }

                if (!HasConnection)
                {
                    ReopenConnection();
                }

                DbCommand command = _connection.CreateCommand();
                // A negative timeout, including the default of -1, keeps the provider's
                // CommandTimeout. Values of 0 and above are passed through, and in ADO.NET a value
                // of 0 means wait without limit.
                if (timeout > -1)
                {
                    command.CommandTimeout = timeout;
                }
                command.CommandText = query;

                return command;
            }

            public static void ExecuteNonQuery(string query, int timeout = -1)
            {
                var command = CreateCommand(query, timeout);
                command.ExecuteNonQuery();
            }

            public static DbDataReader ExecuteReader(string query, int timeout = -1)
            {
                var command = CreateCommand(query, timeout);
                // The command is not disposed, and the reader holds the shared connection until
                // the caller closes it.
                return command.ExecuteReader();
            }

            /// <summary>
            /// A reader on the shared connection, with a timeout when one is given.
            /// </summary>
            public static DbDataReader ExecuteReader(string query, int? timeout, Dictionary<string, object> parameters)
            {
                // This passes the field directly, so unlike the overloads above it does not reopen
                // a closed connection first.
                return ExecuteReader(_connection, query, timeout, parameters);
            }

            public static object ExecuteScalar(string query, int timeout = -1)
            {
                var command = CreateCommand(query, timeout);
                return command.ExecuteScalar();
            }

            public static DbDataAdapter GetDataAdapter(string query)
            {
                DbDataAdapter da;

                // The adapter is chosen by the connection's class name, and the command from
                // CreateCommand is cast to that provider's command type. The shared connection
                // must already exist here, because its type is read before CreateCommand runs.
                switch (_connection.GetType().Name)
                {
                    case "OdbcConnection":
                        da = new OdbcDataAdapter((OdbcCommand)CreateCommand(query));
                        break;
                    case "OleDbConnection":
                        da = new OleDbDataAdapter((OleDbCommand)CreateCommand(query));
                        break;
                    case "SQLiteConnection":
                        da = new SQLiteDataAdapter((SQLiteCommand)CreateCommand(query));
                        break;
                    case "SqlConnection":
                        da = new SqlDataAdapter((SqlCommand)CreateCommand(query));
                        break;
                    default:
                        throw new Exception("Unknown connection type.");
                }

                return da;
            }

            public static DataTable GetDataTable(string query, string root, string row)
            {
                // These overloads all lead to the six-argument GetDataTable. Empty strings mean no
                // root, row, filter or sort, and a null timeout keeps the provider's default.
                return GetDataTable(query, root, row, string.Empty, string.Empty);
            }

            public static DataTable GetDataTable(string query, string root, string row, int? timeout)
            {
                return GetDataTable(query, root, row, string.Empty, string.Empty, timeout);
            }

            public static DataTable GetDataTable(string query, string root, string row, string filter, string sort)
            {
                return GetDataTable(query, root, row, filter, sort, null);
            }

            public static DataTable GetDataTable(string query, string root, string row, string filter, string sort, int? timeout)
            {
                DataTable table = new DataTable();

                DbDataAdapter da = GetDataAdapter(query);
                // The timeout is set on the SelectCommand that GetDataAdapter built, before Fill
                // runs the query.
                if (timeout.HasValue && da.SelectCommand != null)
                {
                    da.SelectCommand.CommandTimeout = timeout.Value;
                }
                da.Fill(table);

                if (!string.IsNullOrEmpty(root))
                {
                    table.Prefix = root;
                }

                if (!string.IsNullOrEmpty(row))
                {
                    table.Prefix = row;
                    // The row name becomes the table name, which is the element name each record
                    // gets when the table is written as XML.
                    table.TableName = row;
                }

                if (!string.IsNullOrEmpty(filter))
                {
                    // Select reads the filter as a DataTable expression and, when sort is given,
                    // orders the matches by it. For example, filter "Amount > 10" with sort "Name
                    // DESC" keeps rows whose Amount is over 10, ordered by Name from Z to A.
                    DataRow[] foundRows = new DataRow[0];
                    if (!string.IsNullOrEmpty(sort))
                    {
                        foundRows = table.Select(filter, sort);
                    }
                    else
                    {
                        foundRows = table.Select(filter);
                    }
                    // Clone copies only the columns, and ImportRow copies each match with its
                    // values, so the result is a new table of matching rows. When nothing matches,
                    // it has the columns and no rows.
                    DataTable table2 = table.Clone();
                    table2.Rows.Clear();
                    foreach (DataRow row2 in foundRows)
                    {
                        table2.ImportRow(row2);
                    }
                    table = table2;
                }

                return table;
            }

            public static DataTable GetDataTable(string query)
            {
                return GetDataTable(query, string.Empty, string.Empty, string.Empty, string.Empty);
            }

            public static string GetString(string query)
            {
                string result = string.Empty;
                // A null scalar, which means no rows, gives an empty string; a database NULL comes
                // back as DBNull, whose ToString is also empty.
                object obj = ExecuteScalar(query);
                if (obj != null)
                {
                    result = obj.ToString();
                }
                return result;
            }

            public static int GetInt(string query)
            {
                int result;
                // A failed parse is ignored and leaves 0, so an empty result, a NULL or text such
                // as "abc" all give 0, while "42" gives 42.
                int.TryParse(GetString(query), out result);
                return result;
            }

            /// <summary>
            /// A command on the given open connection; a null timeout keeps the provider's
            /// default, and each parameter is added under its name.
            /// </summary>
            private static DbCommand CreateCommand(DbConnection connection, string query, int? timeout, Dictionary<string, object> parameters)
            {
                DbCommand command = connection.CreateCommand();
                command.CommandText = query;
                if (timeout.HasValue)
                {
                    command.CommandTimeout = timeout.Value;
                }
                if (parameters != null)
                {
                    foreach (var pair in parameters)
                    {
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = pair.Key;
                        // A null value becomes DBNull.Value, the ADO.NET marker for a database
                        // NULL. The key is used exactly as given, so callers include any prefix
                        // their provider expects.
                        parameter.Value = pair.Value ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                }
                return command;
            }

            /// <summary>
            /// The adapter of the command's own provider, as GetDataAdapter chooses it.
            /// </summary>
            private static DbDataAdapter CreateDataAdapter(DbCommand command)
            {
                // Pattern matching on the command's runtime type chooses the provider, which
                // relies on connection.CreateCommand returning that provider's own command class.
                switch (command)
                {
                    case OdbcCommand odbc:
                        return new OdbcDataAdapter(odbc);
                    case OleDbCommand oleDb:
                        return new OleDbDataAdapter(oleDb);
                    case SQLiteCommand sqlite:
                        return new SQLiteDataAdapter(sqlite);
                    case SqlCommand sql:
                        return new SqlDataAdapter(sql);
                    default:
                        throw new Exception("Unknown connection type.");
                }
            }

            public static object ExecuteScalar(DbConnection connection, string query, int? timeout = null, Dictionary<string, object> parameters = null)
            {
                // The command is disposed once ExecuteScalar has read the first column of the
                // first row, which is null when there are no rows.
                using (DbCommand command = CreateCommand(connection, query, timeout, parameters))
                {
                    return command.ExecuteScalar();
                }
            }

            /// <summary>
            /// The reader is left to the caller to close.
            /// </summary>
            public static DbDataReader ExecuteReader(DbConnection connection, string query, int? timeout = null, Dictionary<string, object> parameters = null)
            {
                return CreateCommand(connection, query, timeout, parameters).ExecuteReader();
            }

            /// <summary>
            /// Fills a table through the connection's own provider. The table is named after row,
            /// so that written as XML in a DataSet named after root each record is a row element.
            /// </summary>
            public static DataTable GetDataTable(DbConnection connection, string query, string root = "", string row = "", int? timeout = null)
            {
                DataTable table = new DataTable();
                // The command and the adapter are both disposed after Fill, and the filled table
                // does not depend on either of them.
                using (DbCommand command = CreateCommand(connection, query, timeout, null))
                using (DbDataAdapter adapter = CreateDataAdapter(command))
                {
                    adapter.Fill(table);
                }

                if (!string.IsNullOrEmpty(row))
                {
                    table.TableName = row;
                }

                return table;
            }

            /// <summary>
            /// Fills a table through the connection, keeping only the rows that match the filter,
            /// in the order of sort, as the shared-connection GetDataTable does.
            /// </summary>
            public static DataTable GetDataTable(DbConnection connection, string query, string root, string row, string filter, string sort)
            {
                DataTable table = GetDataTable(connection, query, root, row);
                // Without a filter the fetched table is returned as it is, and sort is ignored.
                if (string.IsNullOrEmpty(filter))
                {
                    return table;
                }
                DataTable filtered = table.Clone();
                // Sort applies only together with a filter; for example, filter "Active = 1" with
                // sort "Name" keeps active rows ordered by name.
                foreach (DataRow found in string.IsNullOrEmpty(sort) ? table.Select(filter) : table.Select(filter, sort))
                {
                    filtered.ImportRow(found);
                }
                return filtered;
            }

            public static string ProcessParameterFile(string query, QuaberiaObject input)
            {
                string outQuery = query;
                // When input is null or empty the query is returned unchanged, with the @@params
                // token still in it.
                if (QuaberiaObjectExtensions.IsNotNullOrEmpty(input))
                {
                    string parameters = string.Empty;

                    // Only StaticValue and FileValue are handled; any other type, or a FileValue
                    // whose file is missing, leaves parameters empty, so the token is replaced by
                    // nothing.
                    switch (input.Type)
                    {
                        case QuaberiaObjectType.StaticValue:
                            parameters = (string)input;
                            break;
                        case QuaberiaObjectType.FileValue:
                            if (File.Exists((string)input))
                            {
                                parameters = File.ReadAllText((string)input);
                            }
                            break;
                    }

                    // Every occurrence of the token is replaced by the raw text. For example, a
                    // file holding 3,7,9 turns "WHERE id IN (@@params)" into "WHERE id IN
                    // (3,7,9)".
                    outQuery = query.Replace("@@params", parameters);
                }

                return outQuery;
            }

            public static void CreateParameterFile(DataTable dataTable, QuaberiaObject parameterOutputFile, QuaberiaObject parameterField)
            {
                // Nothing is written unless both the field name and the output path are non-empty.
                if (QuaberiaObjectExtensions.IsNotNullOrEmpty(parameterField) && QuaberiaObjectExtensions.IsNotNullOrEmpty(parameterOutputFile))
                {
                    // CreateText creates the file or overwrites an existing one.
                    using (StreamWriter stream = File.CreateText((string)parameterOutputFile))
                    {
                        int rowCount = dataTable.Rows.Count;
                        int i = 1;
                        string value;
                        string columnName = (string)parameterField;

                        foreach (DataRow row in dataTable.Rows)
                        {
                            value = row[columnName].ToString();
                            // A comma follows every value except the last, so rows holding 3, 7
                            // and 9 write 3,7,9 with no trailing comma or newline; an empty table
                            // leaves an empty file.
                            if (i != rowCount)
                            {
                                value += ",";
                            }
                            stream.Write(value);
                            i++;
                        }
                    }
                }
            }
        }
    }
    #endregion Namespace: Quaberia.Core.Helpers
}
