/*
 * Builds connections for two databases, the main one and the log, choosing the provider from the
 * type held in Settings. The test helpers open and then close a connection and turn any failure
 * into a message for the caller. The create helpers set up a new SQL CE file, SQL Server database
 * or SQLite file. SQL CE and SQLite connections point at fixed RunTime file paths, while SQL
 * Server uses a connection string from Settings.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.SQLite;
using System.IO;
using Quaberia.Core.Database;
using Quaberia.Core.Properties;

namespace Quaberia.Core.Helpers
{
	public static class DatabaseConnectionHelper
	{
		/// <summary>
		/// SqlServer and SQLite are matched explicitly; any other type value falls through to SQL
		/// CE.
		/// </summary>
		public static DbConnection GetQuaberiaDatabaseConnection()
		{
			var type = GetQuaberiaDatabaseType();

			if (type == DatabaseTypeEnum.SqlServer)
			{
				return GetQuaberiaDatabaseSqlConnection();
			}
			else if (type == DatabaseTypeEnum.SQLite)
			{
				return GetQuaberiaDatabaseSQLiteConnection();
			}

			return GetQuaberiaDatabaseSqlCeConnection();
		}

		internal static SqlConnection GetQuaberiaDatabaseSqlConnection()
		{
			return new SqlConnection(Settings.Instance.QuaberiaDatabaseConnectionString);
		}

		public static SqlCeConnection GetQuaberiaDatabaseSqlCeConnection()
		{
			return new SqlCeConnection(GetSqlCeConnectionString(RunTime.QuaberiaSdfFile));
		}

		public static SQLiteConnection GetQuaberiaDatabaseSQLiteConnection()
		{
			return new SQLiteConnection(GetSQLiteConnectionString(RunTime.QuaberiaDbFile));
		}

		public static DbConnection GetLogDatabaseConnection()
		{
			var type = GetLogDatabaseType();

			if (type == DatabaseTypeEnum.SqlServer)
			{
				return GetLogDatabaseSqlConnection();
			}
			else if (type == DatabaseTypeEnum.SQLite)
			{
				return GetLogDatabaseSQLiteConnection();
			}

			return GetLogDatabaseSqlCeConnection();
		}

		internal static SqlConnection GetLogDatabaseSqlConnection()
		{
			return new SqlConnection(Settings.Instance.LogDatabaseConnectionString);
		}

		public static SqlCeConnection GetLogDatabaseSqlCeConnection()
		{
			return new SqlCeConnection(GetSqlCeConnectionString(RunTime.LogSdfFile));
		}

		public static SQLiteConnection GetLogDatabaseSQLiteConnection()
		{
			return new SQLiteConnection(GetSQLiteConnectionString(RunTime.LogDbFile));
		}

		/// <summary>
		/// Embeds the configured database password and the Consts.MaxSdfSize limit into every SQL
		/// CE connection, including the ones built by TestSqlCeConnection.
		/// </summary>
		private static string GetSqlCeConnectionString(string file)
		{
			return string.Format("Data Source = {0}; Password ='{1}'; Max Database Size={2};", file, Properties.Settings.Default.DatabasePassword, Consts.MaxSdfSize);
		}

		private static string GetSQLiteConnectionString(string file)
		{
			// Read, Write and Create.
			return "Data Source = " + file + "; Version = 3;";
		}

		public static DatabaseTypeEnum GetQuaberiaDatabaseType()
		{
			return Settings.Instance.QuaberiaDatabaseType;
		}

		public static DatabaseTypeEnum GetLogDatabaseType()
		{
			return Settings.Instance.LogDatabaseType;
		}

		public static bool IsSqlCe4Installed()
		{
			// On a 64-bit OS the 32-bit Program Files folder is checked instead; only this one
			// fixed path on drive C is looked at.
			return File.Exists($"C:\\{(Environment.Is64BitOperatingSystem ? "Program Files (x86)" : "Program Files")}\\Microsoft SQL Server Compact Edition\\v4.0\\Desktop\\System.Data.SqlServerCe.dll");
		}

		/// <summary>
		/// The checks run in order, so a missing SQL CE install is reported before a missing file,
		/// and a connection is only attempted when both pass.
		/// </summary>
		public static bool TestSqlCeConnection(string file, out string errorMessage)
		{
			if (!IsSqlCe4Installed())
			{
				errorMessage = "SQL CE 4.0 is not installed.";
				return false;
			}
			else if (!File.Exists(file))
			{
				errorMessage = "The file '" + Path.GetFileName(file) + "' does not exist.";
				return false;
			}

			return TestConnection(new SqlCeConnection(GetSqlCeConnectionString(file)), out errorMessage);
		}

		public static bool TestSqlServerConnection(string connectionString, out string errorMessage)
		{
			// A null or empty string is rejected here, before SqlConnection would see it.
			if (!string.IsNullOrEmpty(connectionString))
			{
				return TestConnection(new SqlConnection(connectionString), out errorMessage);
			}

			errorMessage = "The connection string cannot be empty.";
			return false;
		}

		public static bool TestSQLiteConnection(string file, out string errorMessage)
		{
			if (File.Exists(file))
			{
				return TestConnection(new SQLiteConnection(GetSQLiteConnectionString(file)), out errorMessage);
			}

			errorMessage = "The file '" + Path.GetFileName(file) + "' does not exist.";
			return false;
		}

		/// <summary>
		/// On success the finally block still runs before true reaches the caller, so the
		/// connection is always closed afterwards. The error message stays empty unless Open threw.
		/// </summary>
		public static bool TestConnection(DbConnection connection, out string errorMessage)
		{
			errorMessage = string.Empty;

			try
			{
				connection.Open();
				return true;
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
			}
			finally
			{
				if (connection.State != System.Data.ConnectionState.Closed)
				{
					connection.Close();
				}
			}

			return false;
		}

		/// <summary>
		/// An existing file is left untouched; otherwise the embedded template database bytes are
		/// written out as the new file.
		/// </summary>
		public static void CreateSqlCeDatabase(string file)
		{
			if (!File.Exists(file))
			{
				File.WriteAllBytes(file, Resources.DataFile);
			}
		}

		public static void CreateSqlServerDatabase(string connectionString, string databaseName)
		{
			using (var connection = new SqlConnection(connectionString))
			{
				connection.Open();
				// Any ']' in the name is doubled so the name cannot end the bracketed identifier
				// early; a null name yields empty brackets.
				using (var command = new SqlCommand("CREATE DATABASE [" + databaseName?.Replace("]", "]]") + "]", connection))
				{
					command.ExecuteNonQuery();
				}
			}
		}

		public static void CreateSQLiteDatabase(string file)
		{
			// Creates the empty database file before opening it, so WAL mode can then be set on
			// it.
			SQLiteConnection.CreateFile(file);

			// The connection string for SQLite automatically opens the file in Create mode if it doesn't exist.
			using (var connection = new SQLiteConnection(GetSQLiteConnectionString(file)))
			{
				connection.Open();
				// WAL journal mode is stored in the database file itself, so later connections
				// keep using it.
				using (var command = new SQLiteCommand("PRAGMA journal_mode=WAL;", connection))
				{
					command.ExecuteNonQuery();
				}
			}
		}

		public static string GetDatabaseNameFromConnectionString(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);
			return builder.InitialCatalog;
		}
	}
}
