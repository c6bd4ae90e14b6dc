using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sql.DashboardElements;
using Quaberia.Dashboards.Sql.Editors;
using Quaberia.Dashboards.Sql.UI;
using Quaberia.Database.MsSql;

namespace Quaberia.Dashboards.Sql
{
	/// <summary>
	/// Base class for dashboards that run SQL queries.
	/// </summary>
	/// <typeparam name="T">The type of connection to the sql server. Must inherit from <see cref="PersistentConnection"/>.</typeparam>
	public abstract class BaseSqlDashboard<T> : BaseDashboardTask, ILicense
		where T : PersistentConnection, IDatabaseConnection
	{
		#region Constructors
		/// <summary>
		/// Creates the settings object here so derived constructors can set its Title straight
		/// away; the derived class's own property initialisers run before this base constructor
		/// body.
		/// </summary>
		public BaseSqlDashboard()
		{
			this.DashboardSettings = new DashboardPageSettings();
		}
		#endregion
		#region Public Properties
		public abstract ConnectionPointer<T> ConnectionPointer { get; set; }
		#endregion
		#region Protected Methods
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			QuaberiaObject output = new QuaberiaObject();

			try
			{
				// Resolves the saved pointer through the parent's connection service; a null
				// result means no connection was picked in the task settings.
				T connection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);

				if (connection != null)
				{
					// If Connect returns false, LastResult is left as it was and no dashboard is
					// generated; only a null connection or an exception sets Failed here.
					if (connection.Connect(PersistentConnectionService.Instance, log))
					{
						//Configure the database connection for each of the CustomQueryDashboardElements
						foreach(var item in this.DashboardSettings.Elements)
						{
							// Only CustomQueryDashboardElement items get the connection; other
							// element types are left untouched. The connection must be set before
							// GenerateDashboard, because the elements run their queries through
							// it.
							if(item is CustomQueryDashboardElement)
							{
								(item as CustomQueryDashboardElement).Connection = connection;
							}
						}

						// The dashboard outcome goes into LastResult; the returned object stays
						// the empty output created above.
						this.LastResult = this.GenerateDashboard();
					}
				}
				else
				{
					log.Error("No connection to a database has been selected in the task settings.");
					this.LastResult = ResultCode.Fail;
				}
			}
			catch (Exception ex)
			{
				// Any failure while resolving, connecting or generating is logged and marks the
				// task Failed instead of propagating.
				log.Error(ex);
				this.LastResult = ResultCode.Fail;
			}

			// Always returns a new empty object, whether the run succeeded or failed.
			return output;
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Hands the editor the resolved connection so element queries can be written against it.
		/// Returns null if the lookup throws, and an array holding null if no connection is chosen.
		/// </summary>
		public override object[] GetAdditionalElementEditorParameters()
		{
			object[] value = null;

			//Load the additional object the editor is expecting, in this case the database connection.
			try
			{
				// Uses a short-lived service disposed right after the lookup, not the parent's
				// service, so this also works at design time when no run is in progress.
				using (ConnectionService service = new ConnectionService())
				{
					value = new object[] { this.ConnectionPointer.GetConnection(service) };
				}
			}
			catch 
			{
			}

			return value;
		}
		#endregion
	}
	#region MsSqlDashboard
	/// <summary>
	/// A Quaberia task that runs MS SQL queries and displays the results as dashboard elements.
	/// Use <see cref="CustomQueryDashboardElement"/> to run queries and display the results.
	/// </summary>
	[SystemAttribute("Database", "SQL Server Dashboards")]
	public class MsSqlDashboard : BaseSqlDashboard<MsSqlConnectionString>
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the configuration of the dashboard.
		/// </summary>
		[Category("Dashboard Settings")]
		[DisplayName("Dashboard")]
		[Description("The configuration settings for the dashboard.")]
		[Editor(typeof(SqlDashboardTypeEditor<MsSqlConnectionString>), typeof(UITypeEditor))]
		public override DashboardPageSettings DashboardSettings { get; set; }

		/// <summary>
		/// Gets or sets the connection to the SQL server database.
		/// </summary>
		[Category("Connection Settings")]
		[DisplayName(Consts.Setting.Connection)]
		[Description(Consts.Setting.ConnectionDescription)]
		[Editor(typeof(ConnectionTypeEditor<MsSqlConnectionString>), typeof(UITypeEditor))]
		public override ConnectionPointer<MsSqlConnectionString> ConnectionPointer { get; set; }
		#endregion
		#region Constructors
		/// <summary>
		/// DashboardSettings already exists here because the base constructor created it before
		/// this body runs.
		/// </summary>
		public MsSqlDashboard()
		{
			this.ConnectionPointer = new ConnectionPointer<MsSqlConnectionString>();

			this.DashboardSettings.Title = "MS SQL Dashboard";
		}
		#endregion
	}
	#endregion
	#region OdbcDashboard
	/// <summary>
	/// A Quaberia task that runs ODBC queries and displays the results as dashboard elements.
	/// Use <see cref="CustomQueryDashboardElement"/> to run queries and display the results.
	/// </summary>
	[SystemAttribute("Database", "ODBC Dashboards")]
	public class OdbcDashboard : BaseSqlDashboard<Quaberia.Database.Odbc.OdbcConnectionString>
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the configuration of the dashboard.
		/// </summary>
		[Category("Dashboard Settings")]
		[DisplayName("Dashboard")]
		[Description("The configuration settings for the dashboard.")]
		[Editor(typeof(SqlDashboardTypeEditor<Quaberia.Database.Odbc.OdbcConnectionString>), typeof(UITypeEditor))]
		public override DashboardPageSettings DashboardSettings { get; set; }

		/// <summary>
		/// Gets or sets the connection to the ODBC server database.
		/// </summary>
		[Category("Connection Settings")]
		[DisplayName(Consts.Setting.Connection)]
		[Description(Consts.Setting.ConnectionDescription)]
		[Editor(typeof(ConnectionTypeEditor<Quaberia.Database.Odbc.OdbcConnectionString>), typeof(UITypeEditor))]
		public override ConnectionPointer<Quaberia.Database.Odbc.OdbcConnectionString> ConnectionPointer { get; set; }
		#endregion
		#region Constructors
		/// <summary>
		/// DashboardSettings already exists here because the base constructor created it before
		/// this body runs.
		/// </summary>
		public OdbcDashboard()
		{
			this.ConnectionPointer = new ConnectionPointer<Quaberia.Database.Odbc.OdbcConnectionString>();

			this.DashboardSettings.Title = "ODBC Dashboard";
		}
		#endregion
	}
	#endregion
	#region OleDbDashboard
	/// <summary>
	/// A Quaberia task that runs OLEDB queries and displays the results as dashboard elements.
	/// Use <see cref="CustomQueryDashboardElement"/> to run queries and display the results.
	/// </summary>
	[SystemAttribute("Database", "OLEDB Dashboards")]
	public class OleDbDashboard : BaseSqlDashboard<Quaberia.Database.OleDb.OleDbConnectionString>
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the configuration of the dashboard.
		/// </summary>
		[Category("Dashboard Settings")]
		[DisplayName("Dashboard")]
		[Description("The configuration settings for the dashboard.")]
		[Editor(typeof(SqlDashboardTypeEditor<Quaberia.Database.OleDb.OleDbConnectionString>), typeof(UITypeEditor))]
		public override DashboardPageSettings DashboardSettings { get; set; }

		/// <summary>
		/// Gets or sets the connection to the OLEDB server database.
		/// </summary>
		[Category("Connection Settings")]
		[DisplayName(Consts.Setting.Connection)]
		[Description(Consts.Setting.ConnectionDescription)]
		[Editor(typeof(ConnectionTypeEditor<Quaberia.Database.OleDb.OleDbConnectionString>), typeof(UITypeEditor))]
		public override ConnectionPointer<Quaberia.Database.OleDb.OleDbConnectionString> ConnectionPointer { get; set; }
		#endregion
		#region Constructors
		/// <summary>
		/// DashboardSettings already exists here because the base constructor created it before
		/// this body runs.
		/// </summary>
		public OleDbDashboard()
		{
			this.ConnectionPointer = new ConnectionPointer<Quaberia.Database.OleDb.OleDbConnectionString>();

			this.DashboardSettings.Title = "OLEDB Dashboard";
		}
		#endregion
	}
	#endregion
}
