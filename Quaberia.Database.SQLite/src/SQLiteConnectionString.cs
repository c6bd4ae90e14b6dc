/*
 * A stored SQLite connection. The database file, pooling and fail-if-missing settings are combined
 * into an ADO.NET connection string, and the base PersistentConnection drives Open and Close. Each
 * call to Open replaces DbConnection with a fresh System.Data.SQLite connection, which the tasks
 * then read directly. Equality follows the built connection string, so two entries with the same
 * file and flags count as the same connection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Database.SQLite
{
	[Serializable]
	[ConnectionTypeName("SQLite Database")]
	[ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your database connection details", typeof(Quaberia.Database.SQLite.Properties.Resources), "SQLite_Logo")]
	[HelpLink(Consts.HelpLink.Connection)]
	public class SQLiteConnectionString : PersistentConnection, IDatabaseConnection
	{
		[Category("SQLite Connection Settings")]
		[DisplayName("Source")]
		[Description("Enter the path to the database file (e.g. C:\\Northwind.sl3)")]
		public QuaberiaObject Source { get; set; }

		[Category("SQLite Connection Settings")]
		[DisplayName("Pooling")]
		[Description("Set to true to enable connection pooling")]
		public bool Pooling { get; set; }

		[Category("SQLite Connection Settings")]
		[DisplayName("Fail If Missing")]
		[Description(" Set to true to raise an error if the database file does not already exist, or set to false to automatically creating a new database file")]
		public bool FailIfMissing { get; set; }

		/// <summary>
		/// This is empty whenever Source is empty, which Open treats as no connection details.
		/// Otherwise the booleans print as True or False, for example Data
		/// Source=C:\a.db;Pooling=True;FailIfMissing=False.
		/// </summary>
		[Browsable(false)]
		public string ConnectionString
		{
			get
			{
				string connectionString = string.Empty;

				if (!string.IsNullOrEmpty((string)Source))
				{
					connectionString = string.Format("Data Source={0};Pooling={1};FailIfMissing={2}", Source, Pooling, FailIfMissing);
				}

				return connectionString;
			}
		}

		/// <summary>
		/// Excluded from XML so a saved connection never carries a live handle. It stays null until
		/// Open first runs.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public DbConnection DbConnection { get; private set; }

		[Browsable(false)]
		public DatabaseTypeEnum DbType
		{
			get { return DatabaseTypeEnum.SQLite; }
		}


		/// <summary>
		/// Reading this has a side effect: a Broken connection is closed first, and a failure to
		/// close is only logged as a warning. The result is true only when a connection exists and
		/// is neither Closed nor Broken.
		/// </summary>
		[Browsable(false)]
		public override bool IsOpen
		{
			get
			{
				if ((DbConnection != null)
					&& (DbConnection.State == ConnectionState.Broken))
				{
					try
					{
						DbConnection.Close();
					}
					catch (Exception ex)
					{
						if (RunTime.CanLog)
						{
							string message = "The '" + this.Title + "' connection is in a broken state, and the following error occurred when attempting to close it";
							RunTime.ActiveWorkflow.Log.Warning(message, ex);
						}
					}
				}

				return (DbConnection != null) && (DbConnection.State != ConnectionState.Closed) && (DbConnection.State != ConnectionState.Broken);
			}
		}

		public SQLiteConnectionString()
			: base()
		{
			Source = new QuaberiaObject(QuaberiaObjectType.FileValue);
			Pooling = true;
			FailIfMissing = false;
		}

		protected override bool Open(out string message)
		{
			bool connected = false;

			try
			{
				if (!string.IsNullOrEmpty(ConnectionString))
				{
					// This is assigned before Open is called, so if opening throws, DbConnection
					// holds the unopened connection and IsOpen reports false.
					DbConnection = new System.Data.SQLite.SQLiteConnection();
					DbConnection.ConnectionString = ConnectionString;
					DbConnection.Open();

					connected = true;
					message = "Successfully connected to the database.";
				}
				else
				{
					message = "No connection details have been provided.";
				}
			}
			catch (Exception ex)
			{
				// The exception is not rethrown; the caller gets false, with the exception text in
				// message.
				message = ex.Message;
			}

			return connected;
		}

		public override void Close()
		{
			if (DbConnection != null)
			{
				DbConnection.Close();
			}
		}

		public override bool Equals(object obj)
		{
			if ((obj == null) || !(obj is SQLiteConnectionString))
			{
				return false;
			}
			else
			{
				// Title and the other base fields are ignored here. Only Source, Pooling and
				// FailIfMissing decide equality, through ConnectionString.
				return (((SQLiteConnectionString)obj).ConnectionString == this.ConnectionString);
			}
		}

		/// <summary>
		/// Hashes Source alone, so connections that differ only in Pooling or FailIfMissing share a
		/// hash while still comparing unequal.
		/// </summary>
		public override int GetHashCode()
		{
			if (Source == null)
			{
				return 0;
			}
			else
			{
				return Source.ToString().GetHashCode();
			}
		}

		string IDatabaseConnection.Type
		{
			get { return base.Type; }
		}
	}
}
