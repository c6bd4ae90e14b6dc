/*
 * Holds the page settings and a Salesforce connection pointer for a dashboard task. When run, it
 * resolves the connection, hands it to the base class and lets the base class generate the
 * dashboard. The outcome is reported only through LastResult: a missing connection, or any
 * exception raised while resolving or generating, sets Fail. The object returned is the one
 * created at the start, left unchanged.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Salesforce.Editors;
using Quaberia.SAAS.SalesForce.Objects;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Quaberia.Dashboards.Salesforce
{
	[System("CRM", "Salesforce Dashboards")]
	public class SalesforceDashboard : BaseDashboardTask,
		ILicense
	{
		#region Public Properties
		

		[Category("Dashboard Settings")]
		[DisplayName("Dashboard")]
		[Description("The configuration settings for the dashboard.")]
		[Editor(typeof(SalesforceDashboardTypeEditor), typeof(UITypeEditor))]
		public override DashboardPageSettings DashboardSettings { get; set; }

		[Category("Connection Settings")]
		[DisplayName("Salesforce Connection")]
		[Description("The connection to Salesforce.")]
		[Editor(typeof(ConnectionTypeEditor<SalesforceOAuthConnection>), typeof(UITypeEditor))]
		public ConnectionPointer<SalesforceOAuthConnection> ConnectionPointer { get; set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Defaults give a new task a titled settings object and a pointer built with no
		/// connection, so neither property starts null.
		/// </summary>
		public SalesforceDashboard()
		{
			this.DashboardSettings = new DashboardPageSettings();
			this.DashboardSettings.Title = "Salesforce Dashboard";

			this.ConnectionPointer = new ConnectionPointer<SalesforceOAuthConnection>();
		}

		#endregion

		#region Overriden Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			// Create an output object.
			var output = new QuaberiaObject();

			try
			{
                 // Get the connection object.
                var connection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);

                if (connection != null)
                {
                    // Set the connection into the base class.
                    this.SetConnections(connection);

                    // The generator's result code becomes the task's result.
                    this.LastResult = this.GenerateDashboard();
                }
                else
                {
                    log.Error("No connection to Salesforce.");
                    this.LastResult = ResultCode.Fail;
                }
			}
			catch (Exception exception)
			{
				// Log the error.
				log.Error(exception);

				this.LastResult = ResultCode.Fail;
			}

			return output;
		}

		#endregion
	}
}
