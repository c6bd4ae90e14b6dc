using System.Data.Common;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Database
{
	/// <summary>
	/// The log database factory.
	/// </summary>
	public class LogDatabaseFactory : IDatabaseFactory<LogDatabase>
	{
		/// <summary>
		/// The create.
		/// </summary>
		/// <returns>
		/// The <see cref="LogDatabase"/>.
		/// </returns>
		public LogDatabase Create()
		{
			// The parameterless context opens the log connection through the shared manager.
			return new LogDatabase();
		}

		/// <summary>
		/// The create.
		/// </summary>
		/// <returns>
		/// The <see cref="LogDatabase"/>.
		/// </returns>
		/// <param name="connection">
		/// The connection.
		/// </param>
		public LogDatabase Create(DbConnection connection)
		{
			return new LogDatabase(connection);
		}

		/// <summary>
		/// The create.
		/// </summary>
		/// <returns>
		/// The <see cref="LogDatabase"/>.
		/// </returns>
		/// <param name="connection">
		/// The connection.
		/// </param>
		/// <param name="allowIdentityInsert">
		/// The allow identity insert.
		/// </param>
		public LogDatabase Create(DbConnection connection, bool allowIdentityInsert)
		{
			// allowIdentityInsert lets callers write their own Id values into Job, JobItem and
			// Log.
			return new LogDatabase(connection, allowIdentityInsert);
		}
	}

	/// <summary>
	/// The sq lite configuration.
	/// </summary>
	public class SQLiteConfiguration : System.Data.Entity.DbConfiguration
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SQLiteConfiguration"/> class.
		/// </summary>
		public SQLiteConfiguration()
		{
			// Both the plain and the EF6 SQLite invariant names are mapped to providers, so EF can
			// resolve either name.
			SetProviderFactory("System.Data.SQLite", System.Data.SQLite.SQLiteFactory.Instance);
			SetProviderFactory("System.Data.SQLite.EF6", System.Data.SQLite.EF6.SQLiteProviderFactory.Instance);
			// Under the "System.Data.SQLite" name, EF uses the EF6 provider services.
			SetProviderServices("System.Data.SQLite", (System.Data.Entity.Core.Common.DbProviderServices)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance.GetService(typeof(System.Data.Entity.Core.Common.DbProviderServices)));
			// The SQLite connection does not name its own factory, so EF is handed it here.
			SetProviderFactoryResolver(new SQLiteProviderFactoryResolver());
        }
	}

	/// <summary>
	/// Hands EF the SQLite factory for SQLite connections and the registered factory for the others.
	/// </summary>
	public class SQLiteProviderFactoryResolver : System.Data.Entity.Infrastructure.IDbProviderFactoryResolver
	{
		public System.Data.Common.DbProviderFactory ResolveProviderFactory(System.Data.Common.DbConnection connection)
		{
			return connection is System.Data.SQLite.SQLiteConnection ? System.Data.SQLite.SQLiteFactory.Instance : System.Data.Common.DbProviderFactories.GetFactory(connection);
		}
	}
}
