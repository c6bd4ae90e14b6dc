using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Quaberia.Core.Database
{
	/// <summary>
	/// The database connection manager.
	/// </summary>
	public class DatabaseConnectionManager
	{
		/// <summary>
		/// The _open connections.
		/// </summary>
		private List<DbConnection> _openConnections;
		/// <summary>
		/// The lazy instantiate.
		/// </summary>
		private static readonly Lazy<DatabaseConnectionManager> lazyInstantiate = new Lazy<DatabaseConnectionManager>(() => { return new DatabaseConnectionManager(); });

		/// <summary>
		/// Gets the instance.
		/// </summary>
		public static DatabaseConnectionManager Instance
		{
			get
			{
				// Lazy<T> uses thread-safe initialisation by default, so only one manager is ever
				// created.
				return lazyInstantiate.Value;
			}
		}

		/// <summary>
		/// The this lock.
		/// </summary>
		private object thisLock = new object();
		/// <summary>
		/// Prevents a default instance of the <see cref="DatabaseConnectionManager"/> class from being created.
		/// </summary>
		private DatabaseConnectionManager()
		{
			_openConnections = new List<DbConnection>();
		}

		/// <summary>
		/// The open connection.
		/// </summary>
		/// <returns>
		/// The <see cref="DbConnection"/>.
		/// </returns>
		/// <param name="connection">
		/// The connection.
		/// </param>
		public DbConnection OpenConnection(DbConnection connection)
		{
			// The lock covers both the Open call and the list update, so two threads cannot open
			// or register the same connection at once.
			lock (thisLock)
			{
				if (connection.State != System.Data.ConnectionState.Open)
				{
					connection.Open();
				}

				// Each connection is registered at most once, so one CloseConnection call fully
				// removes it.
				if (!_openConnections.Contains(connection))
				{
					_openConnections.Add(connection);
				}
			}

			return connection;
		}

		/// <summary>
		/// The close connection.
		/// </summary>
		/// <param name="connection">
		/// The connection.
		/// </param>
		public void CloseConnection(DbConnection connection)
		{
			lock (thisLock)
			{
				// Connections this manager did not register are ignored and are not closed.
				if (_openConnections.Contains(connection))
				{
					TryCloseConnection(connection);
					_openConnections.Remove(connection);
				}
			}
		}

		/// <summary>
		/// The close all connections.
		/// </summary>
		public void CloseAllConnections()
		{
			lock (thisLock)
			{
				foreach (var connection in _openConnections)
				{
					TryCloseConnection(connection);
				}

				// The list is cleared after every connection has been attempted, even if some
				// closes failed.
				_openConnections.Clear();
			}
		}

		/// <summary>
		/// The try close connection.
		/// </summary>
		/// <param name="connection">
		/// The connection.
		/// </param>
		private void TryCloseConnection(DbConnection connection)
		{
			try
			{
				if (connection.State != System.Data.ConnectionState.Closed)
				{
					connection.Close();
				}
			}
			catch (ObjectDisposedException) { }
			catch (Exception ex)
			{
				ExceptionManager.Log(ex, "An error occurred when closing a database connection");
			}
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="DatabaseConnectionManager"/> class.
		/// </summary>
		~DatabaseConnectionManager()
		{
			// The finalizer closes any connections that are still registered when the singleton is
			// collected.
			this.CloseAllConnections();
		}
	}
}
