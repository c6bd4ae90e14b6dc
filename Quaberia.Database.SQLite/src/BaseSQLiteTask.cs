/*
 * Base for the SQLite workflow tasks. RunInternal resolves the task's chosen connection from the
 * parent's connection service and connects it. Only then does it hand control to the subclass's
 * RunSQLiteInternal, which reads the open connection through SQLiteConnection. A missing
 * connection, a failed connect or any exception sets LastResult to Fail, and the output is then an
 * empty object. Upgrade moves tasks saved before 2.0.0, whose database settings lived on the task
 * itself, onto a saved shared connection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Database.SQLite
{
	[Serializable]
	[SystemAttribute("Database", Consts.SystemName)]
	public abstract class BaseSQLiteTask : Task, ILicense
	{
		/// <summary>
		/// These legacy per-task settings are hidden from the property grid. Upgrade reads Source,
		/// Pooling and FailIfMissing to build a connection for older saved tasks.
		/// </summary>
		[Browsable(false)] public QuaberiaObject Source { get; set; }

		[Browsable(false)] public bool Pooling { get; set; }

		[Browsable(false)] public bool FailIfMissing { get; set; }

		[Category("Connection Settings")]
		[DisplayName("SQLite Connection")]
		[Description("The connection to the database")]
		[Editor(typeof(ConnectionTypeEditor<SQLiteConnectionString>), typeof(UITypeEditor))]
		public ConnectionPointer<SQLiteConnectionString> ConnectionPointer { get; set; }

		[Category("Query Settings")]
		[DisplayName("Query")]
		[Description("The query to run against the database")]
		public QuaberiaObject Query { get; set; }

		[Category("Query Settings")]
		[DisplayName("Timeout")]
		[Description("The time in seconds to wait for the query to execute")]
		public int Timeout { get; set; }


		/// <summary>
		/// RunInternal sets this before RunSQLiteInternal runs, so subclasses should use its
		/// DbConnection only from inside that call.
		/// </summary>
		protected SQLiteConnectionString SQLiteConnection { get; private set; }

		public BaseSQLiteTask()
			: base()
		{
			Name = "Base SQLite Task";
			Source = new QuaberiaObject(QuaberiaObjectType.FileValue);
			Pooling = true;
			FailIfMissing = false;
			Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			Timeout = 30;
			ConnectionPointer = new ConnectionPointer<SQLiteConnectionString>();
		}

		/// <summary>
		/// This is called only after the connection has connected. Implementations set LastResult
		/// and their counts, and may throw, because RunInternal catches and logs the exception.
		/// </summary>
		protected abstract QuaberiaObject RunSQLiteInternal(IProgress progress, ILog log, QuaberiaObject input);

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var output = new QuaberiaObject();

			try
			{
				SQLiteConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);

				if (SQLiteConnection != null)
				{
					// A false result becomes Fail with no message here. The log is passed in so
					// Connect itself can report why it failed.
					var connected = SQLiteConnection.Connect(PersistentConnectionService.Instance, log);

					if (connected == true)
					{
						output = RunSQLiteInternal(progress, log, input);
					}
					else
					{
						LastResult = ResultCode.Fail;
					}
				}
				else
				{
					log.Error(string.Format("No connection to {0} has been selected in the task settings.", "an SQLite database"));
					LastResult = ResultCode.Fail;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				LastResult = ResultCode.Fail;
			}

			// This is still the empty object created above unless RunSQLiteInternal returned
			// normally.
			return output;
		}

		public override void Upgrade(Version serializedVersion)
		{
			Version version200 = new Version("2.0.0");

			if (ShouldUpgrade(serializedVersion, version200))
			{
				// The connection title embeds this value; for example, a source of C:\data.db
				// gives the title "SQLite connection to 'C:\data.db'".
				string sourceDatabase = QuaberiaObjectHelper.GetObjectValue(Source, true, true);

				SQLiteConnectionString connection = new SQLiteConnectionString()
				{
					Title = string.Format("SQLite connection to '{0}'", sourceDatabase),
					Source = sourceDatabase,
					Pooling = Pooling,
					FailIfMissing = FailIfMissing,
				};

				try
				{
					using (ConnectionService tempConRep = new ConnectionService())
					{
						// The pointer is built from the connection returned by
						// SaveConnectionAvoidingDuplicates, not from the local one built above.
						SQLiteConnectionString con = (SQLiteConnectionString)tempConRep.SaveConnectionAvoidingDuplicates(connection);

						ConnectionPointer = new ConnectionPointer<SQLiteConnectionString>(con);
					}

					serializedVersion = version200;
				}
				catch (Exception ex)
				{
					// On failure ConnectionPointer keeps its old value. The error goes to the
					// active workflow log when logging is possible, and otherwise to the console.
					if (RunTime.CanLog)
					{
						RunTime.ActiveWorkflow.Log.Error(new Exception("An error occurred which prevented the database connection being converted to a newer format", ex));
					}
					else
					{
						Console.WriteLine("The following error occurred which prevented the database connection being converted to a newer format");
						Console.WriteLine(ex.StackTrace);
					}
				}
			}
		}
	}
}
