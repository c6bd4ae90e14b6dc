using System;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Data.Linq.Mapping;
using Quaberia.Core.Database.QueryProviders;

namespace Quaberia.Core.Database
{
	/// <summary>
	/// The base database.
	/// </summary>
	[System.Data.Linq.Mapping.Database]
	public abstract class BaseDatabase : DbContext
	{
		/// <summary>
		/// The _database type.
		/// </summary>
		protected readonly DatabaseTypeEnum _databaseType;
		/// <summary>
		/// The _query provider.
		/// </summary>
		protected readonly QueryProvider _queryProvider;
		/// <summary>
		/// The _lock.
		/// </summary>
		protected string _lock = string.Empty;
		/// <summary>
		/// The _in submit.
		/// </summary>
		protected bool _inSubmit;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseDatabase"/> class.
		/// </summary>
		/// <param name="dbConnection">
		/// The db connection.
		/// </param>
		public BaseDatabase(DbConnection dbConnection) : base(dbConnection, contextOwnsConnection: false)
		{
			// This configuration registers the SQLite providers before EF uses them.
			System.Data.Entity.DbConfiguration.SetConfiguration(new SQLiteConfiguration());

			// Change tracking is not automatic here. Modified entities must be flagged explicitly,
			// as SetCurrentDatabaseVersion does.
			Configuration.AutoDetectChangesEnabled = false;

			// With no initializer, EF never creates or checks the schema. The Upgrade methods
			// build it with raw SQL instead.
			System.Data.Entity.Database.SetInitializer<LogDatabase>(null);
			System.Data.Entity.Database.SetInitializer<QuaberiaDatabase>(null);

			// Any connection that is neither SqlClient nor SQLite is treated as SQL Server
			// Compact.
			if (dbConnection is System.Data.SqlClient.SqlConnection)
			{
				_databaseType = DatabaseTypeEnum.SqlServer;
				_queryProvider = new SqlServerQueryProvider();
			}
			else if (dbConnection is System.Data.SQLite.SQLiteConnection)
			{
				_databaseType = DatabaseTypeEnum.SQLite;
				_queryProvider = new SQLiteQueryProvider();
			}
			else
			{
				_databaseType = DatabaseTypeEnum.SqlCe;
				_queryProvider = new SqlCeQueryProvider();
			}
		}

		/// <summary>
		/// Gets or sets the setting.
		/// </summary>
		public DbSet<Setting> Setting { get; set; }

		/// <summary>
		/// The sq l ce upgrade if needed.
		/// </summary>
		/// <param name="connection">
		/// The connection.
		/// </param>
		protected static void SqlCeUpgradeIfNeeded(System.Data.SqlServerCe.SqlCeConnection connection)
		{
			try
			{
				// Opening a file in an older SQL Compact format throws, so the file is upgraded in
				// place and then opened again. The connection is always left closed.
				connection.Open();
			}
			catch (System.Data.SqlServerCe.SqlCeInvalidDatabaseFormatException)
			{
				System.Data.SqlServerCe.SqlCeEngine sqlCeEngine = new System.Data.SqlServerCe.SqlCeEngine(connection.ConnectionString);
				sqlCeEngine.Upgrade();
				connection.Open();
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// The upgrade.
		/// </summary>
		/// <param name="newDb">
		/// The new db.
		/// </param>
		public void Upgrade(bool newDb)
		{
			// Resetting the version to 0 makes every upgrade step run again. The steps check
			// before they create, so re-running them is harmless.
			if (GetCurrentDatabaseVersion() > 0)
			{
				SetCurrentDatabaseVersion(0);
			}

			Upgrade();
		}

		/// <summary>
		/// The upgrade.
		/// </summary>
		public abstract void Upgrade();

		/// <summary>
		/// The get current database version.
		/// </summary>
		/// <returns>
		/// The <see cref="int"/>.
		/// </returns>
		protected int GetCurrentDatabaseVersion()
		{
			int currentVersion = 0;

			// CheckTable returns false only when it has just created the table. In that case a
			// Version row of "0" is seeded.
			if (!CheckTable("Setting", "[Key] NVARCHAR (255) PRIMARY KEY, [Value] NVARCHAR (255)"))
			{
				//insert a row and set version to zero
				Setting setting = new Setting();
				setting.Key = "Version";
				setting.Value = "0";
				Setting.Add(setting);
				this.SaveChanges();
			}

			int result = 0;
			IQueryable<Setting> settingsTable = Setting.Where(setting => setting.Key == "Version");

			foreach (Setting s in settingsTable)
			{
				// A value that does not parse as a number counts as version 0. If several rows
				// exist, the last one read wins.
				int.TryParse(s.Value, out result);
				currentVersion = result;
			}

			return currentVersion;
		}

		/// <summary>
		/// The set current database version.
		/// </summary>
		/// <param name="newDatabaseVersion">
		/// The new database version.
		/// </param>
		protected void SetCurrentDatabaseVersion(int newDatabaseVersion)
		{
			Setting setting = Setting.Where(s => s.Key == "Version").FirstOrDefault();

			//if present, update existing row
			if (setting != null)
			{
				setting.Value = newDatabaseVersion.ToString();
				Entry(setting).State = System.Data.Entity.EntityState.Modified;
			}
			else
			{
				setting = new Setting();
				setting.Key = "Version";
				setting.Value = newDatabaseVersion.ToString();
				Setting.Add(setting);
				this.SaveChanges();
			}
			// This save persists the Modified flag set above. Change detection is off, so the flag
			// must be set by hand.
			this.SaveChanges();
		}

		/// <summary>
		/// The drop index.
		/// </summary>
		/// <param name="tableName">
		/// The table name.
		/// </param>
		/// <param name="indexName">
		/// The index name.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected bool DropIndex(string tableName, string indexName)
		{
			bool indexDropped = true;

			try
			{
				Database.ExecuteSqlCommand(_queryProvider.DropIndex(tableName, indexName));
			}
			catch
			{
				indexDropped = false;
			}

			return indexDropped;
		}

		/// <summary>
		/// The check index.
		/// </summary>
		/// <param name="indexName">
		/// The index name.
		/// </param>
		/// <param name="tableName">
		/// The table name.
		/// </param>
		/// <param name="columnNames">
		/// The column names.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected bool CheckIndex(string indexName, string tableName, params string[] columnNames)
		{
			bool indexPresent = true;

			try
			{
				var queryTuple = _queryProvider.IndexExists(tableName, indexName);

				// An index is created only when it is missing and at least one column is given.
				// The method returns false only when it has just created one.
				if (Database.SqlQuery<string>(queryTuple.query, queryTuple.parameters).Count() == 0 && columnNames.Length > 0)
				{
					string columnsToIndex = string.Empty;

					foreach (string columnName in columnNames)
					{
						// Empty column names are skipped. For example, "A", "", "B" becomes "A,B,"
						// and then "A,B" once the trailing comma is trimmed.
						columnsToIndex += !string.IsNullOrEmpty(columnName) ? $"{columnName}," : string.Empty;
					}

					if (!string.IsNullOrEmpty(columnsToIndex))
					{
						columnsToIndex = columnsToIndex.Substring(0, columnsToIndex.Length - 1);
						Database.ExecuteSqlCommand(_queryProvider.CreateIndex(indexName, tableName, columnsToIndex));
						indexPresent = false;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are written to the console and not rethrown. On failure the method still
				// reports the index as present.
				Console.WriteLine(ex.Message);
			}

			return indexPresent;
		}
		
		/// <summary>
		/// The check table.
		/// </summary>
		/// <param name="tableName">
		/// The table name.
		/// </param>
		/// <param name="tableStructure">
		/// The table structure.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected bool CheckTable(string tableName, string tableStructure)
		{
			bool tablePresent = true;

			try
			{
				var queryTuple = _queryProvider.TableExists(tableName);
				if (Database.SqlQuery<string>(queryTuple.query, queryTuple.parameters).Count() == 0)
				{
					Database.ExecuteSqlCommand(_queryProvider.CreateTable(tableName, tableStructure));
					Console.Write(string.Format("Created {0} table", tableName));
					tablePresent = false;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}

			return tablePresent;
		}

		/// <summary>
		/// The check column.
		/// </summary>
		/// <param name="tableName">
		/// The table name.
		/// </param>
		/// <param name="columnName">
		/// The column name.
		/// </param>
		/// <param name="columnType">
		/// The column type.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected bool CheckColumn(string tableName, string columnName, string columnType)
		{
			bool columnPresent = true;

			try
			{
				var queryTuple = _queryProvider.ColumnExists(tableName, columnName);
				if (Database.SqlQuery<string>(queryTuple.query, queryTuple.parameters).Count() == 0)
				{
					Database.ExecuteSqlCommand(_queryProvider.CreateColumn(tableName, columnName, columnType));
					Console.Write(string.Format("Created {0} column in {1} table", columnName, tableName));
					columnPresent = false;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}

			return columnPresent;
		}

		/// <summary>
		/// The check column character length.
		/// </summary>
		/// <param name="tableName">
		/// The table name.
		/// </param>
		/// <param name="columnName">
		/// The column name.
		/// </param>
		/// <param name="columnType">
		/// The column type.
		/// </param>
		/// <param name="size">
		/// The size.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected bool CheckColumnCharacterLength(string tableName, string columnName, string columnType, int size)
		{
			bool columnIsCorrectLength = true;
			try
			{
				// SQLite does not enforce declared text lengths, so the length check is skipped
				// there.
				if (_databaseType != DatabaseTypeEnum.SQLite)
				{
					int[] lengths = Database.SqlQuery<int>(_queryProvider.CheckColumnLength(tableName, columnName)).ToArray();

					// Only the first row returned is compared. A column of the wrong length is
					// altered to the given size.
					if (lengths.Length > 0 && lengths[0] != size)
					{
						Database.ExecuteSqlCommand(_queryProvider.AlterColumnLength(tableName, columnName, columnType, size));
						columnIsCorrectLength = false;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}

			return columnIsCorrectLength;
		}

		/// <summary>
		/// The drop table.
		/// </summary>
		/// <param name="tableName">
		/// The table name.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected bool DropTable(string tableName)
		{
			bool tableDropped = true;

			try
			{
				var queryTuple = _queryProvider.TableExists(tableName);
				// The method returns false when it has just dropped the table, and true when
				// nothing was dropped.
				if (Database.SqlQuery<string>(queryTuple.query, queryTuple.parameters).Count() > 0)
				{
					Database.ExecuteSqlCommand(_queryProvider.DropTable(tableName));
					tableDropped = false;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}

			return tableDropped;
		}

		/// <summary>
		/// The dispose.
		/// </summary>
		public void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// The dispose.
		/// </summary>
		/// <param name="disposing">
		/// True when called from Dispose.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// The connection is closed through the manager before the context is disposed. The
			// context does not own the connection.
			if (disposing)
			{
				DatabaseConnectionManager.Instance.CloseConnection(this.Database.Connection);
			}
			base.Dispose(disposing);
		}
	}
}
