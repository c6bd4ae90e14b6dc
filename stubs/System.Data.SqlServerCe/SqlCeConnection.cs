// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), the engine of the old .sdf
// databases that Quaberia.Core upgrades and migrates from; no registry serves it.
// The database is an SQLite file at the .sdf path, opened through System.Data.SQLite. The file's
// format version is kept in SQLite's user_version (40 for 4.0): a file stamped with an older
// version, or one that is not a database this engine can read, fails to open with
// SqlCeInvalidDatabaseFormatException until SqlCeEngine.Upgrade has stamped it.
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        internal const int FormatVersion = 40;

        private string _connectionString;
        private string _dataSource;

        internal SQLiteConnection Inner { get; private set; }

        public SqlCeConnection() : this(string.Empty) { }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                if (State != ConnectionState.Closed)
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");

                _connectionString = value ?? string.Empty;
                _dataSource = GetDataSource(_connectionString);
                Inner?.Dispose();
                Inner = new SQLiteConnection(ToSQLiteConnectionString(_dataSource));
            }
        }

        public override string Database => string.Empty;

        public override string DataSource => _dataSource;

        public override string ServerVersion => "4.0";

        public override ConnectionState State => Inner?.State ?? ConnectionState.Closed;

        /// <summary>
        /// Opens the file (creating it when missing, as an empty 4.0 database) and refuses a file in
        /// an older or unknown format.
        /// </summary>
        public override void Open()
        {
            Inner.Open();

            try
            {
                int version = GetFormatVersion(Inner);
                if (version == 0 && CountSchemaObjects(Inner) == 0)
                {
                    // A new, empty database takes the current format.
                    SetFormatVersion(Inner, FormatVersion);
                }
                else if (version < FormatVersion)
                {
                    throw new SqlCeInvalidDatabaseFormatException($"The database file '{_dataSource}' is in an older format (version {version}) and must be upgraded.");
                }
            }
            catch (SQLiteException ex)
            {
                Inner.Close();
                throw new SqlCeInvalidDatabaseFormatException($"The database file '{_dataSource}' is not in a format this engine can read.", ex);
            }
            catch
            {
                Inner.Close();
                throw;
            }
        }

        public override void Close()
        {
            Inner?.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("A SQL Server Compact file holds a single database.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner?.Dispose();

            base.Dispose(disposing);
        }

        internal static string GetDataSource(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            // SQL Server Compact also accepts "Data Source" under these names.
            foreach (var key in new[] { "Data Source", "DataSource", "File Name" })
            {
                if (builder.TryGetValue(key, out object value))
                    return value?.ToString().Trim();
            }
            return string.Empty;
        }

        internal static string ToSQLiteConnectionString(string dataSource)
        {
            // The Password and Max Database Size keywords have no SQLite counterpart here and are
            // not passed on.
            return new SQLiteConnectionStringBuilder { DataSource = dataSource, Version = 3 }.ToString();
        }

        internal static int GetFormatVersion(SQLiteConnection connection)
        {
            using (var command = new SQLiteCommand("PRAGMA user_version", connection))
                return Convert.ToInt32(command.ExecuteScalar());
        }

        internal static void SetFormatVersion(SQLiteConnection connection, int version)
        {
            // PRAGMA takes no parameters; the value is an integer constant of this engine.
            using (var command = new SQLiteCommand("PRAGMA user_version = " + version.ToString(Globalization.CultureInfo.InvariantCulture), connection))
                command.ExecuteNonQuery();
        }

        private static long CountSchemaObjects(SQLiteConnection connection)
        {
            using (var command = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master", connection))
                return Convert.ToInt64(command.ExecuteScalar());
        }
    }

    /// <summary>
    /// Thrown when a database file is in an older format (or one this engine cannot read).
    /// </summary>
    [Serializable]
    public class SqlCeInvalidDatabaseFormatException : DbException
    {
        public SqlCeInvalidDatabaseFormatException(string message) : base(message) { }

        public SqlCeInvalidDatabaseFormatException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Maintenance of a database file named by a connection string.
    /// </summary>
    public class SqlCeEngine
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Brings a file in an older format to the current format, keeping its tables and rows.
        /// A file that is not a database this engine can read cannot be upgraded and throws.
        /// </summary>
        public void Upgrade()
        {
            string dataSource = SqlCeConnection.GetDataSource(_connectionString);
            if (!File.Exists(dataSource))
                throw new FileNotFoundException("The database file cannot be found.", dataSource);

            using (var connection = new SQLiteConnection(SqlCeConnection.ToSQLiteConnectionString(dataSource)))
            {
                connection.Open();
                if (SqlCeConnection.GetFormatVersion(connection) < SqlCeConnection.FormatVersion)
                    SqlCeConnection.SetFormatVersion(connection, SqlCeConnection.FormatVersion);
            }
        }
    }
}
