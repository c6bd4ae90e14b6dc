using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage50Us.Editors;
using Quaberia.ERP.Sage50US;

namespace Quaberia.Dashboards.Sage50Us
{
    /// <summary>
    /// The main Sage 50 US Dashboard class.
    /// </summary>
    [SystemAttribute("Accounting", "Sage 50 US Dashboards")]
    public class Sage50UsDashboard : BaseDashboardTask, ILicense
    {
        /// <summary>
        /// Gets or sets the dashboard settings.
        /// </summary>
        [Category("Dashboard Settings")]
        [DisplayName("Dashboard")]
        [Description("The configuration settings for the dashboard.")]
        [Editor(typeof(Sage50UsDashboardTypeEditor), typeof(UITypeEditor))]
        public override DashboardPageSettings DashboardSettings { get; set; }

        /// <summary>
        /// Gets or sets the connection to Sage 50 US.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Sage 50 US Connection")]
        [Description("The connection to Sage 50 US.")]
        [Editor(typeof(ConnectionTypeEditor<Sage50USConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage50USConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sage50UsDashboard"/> class.
        /// </summary>
        public Sage50UsDashboard()
        {
            // The default title shows until the user sets one in the dashboard editor; the pointer
            // starts empty so the property grid always has an object to edit.
            DashboardSettings = new DashboardPageSettings() { Title = "Sage 50 US Dashboard" };
            ConnectionPointer = new ConnectionPointer<Sage50USConnection>();
        }

        /// <summary>
        /// Executes the internal logic of the Sage 50 US Dashboard task.
        /// </summary>
        /// <param name="progress">The progress object to track the execution progress.</param>
        /// <param name="log">The log object to record events and errors.</param>
        /// <param name="input">The input object containing arguments for the task.</param>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // The task returns an empty object whatever the outcome; success or failure is
            // reported through LastResult alone.
            QuaberiaObject outputObject = new QuaberiaObject();

            try
            {
                // The connection is resolved from the parent's connection service at run time, so
                // a pointer saved with the task is looked up fresh on each run.
                var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (connection != null)
                {
                    // Connections must be set before the dashboard is generated, since the
                    // elements run their queries through them.
                    SetConnections(connection);

                    LastResult = GenerateDashboard();
                }
                else
                {
                    // A missing connection is logged and marked failed rather than thrown, so the
                    // run ends without an exception reaching the caller.
                    log.Error("No connection to Sage 50 US.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                // Any exception from resolving the connection or building the dashboard is logged
                // and turns into a failed result instead of propagating.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            return outputObject;
        }

        /// <summary>
        /// Retrieves additional element editor parameters.
        /// </summary>
        /// <returns>An array of objects containing the additional element editor parameters.</returns>
        public override object[] GetAdditionalElementEditorParameters()
        {
            // Stays null if resolving the connection throws, so callers must accept a null
            // parameter array.
            object[] parameters = null;

            try
            {
                // A short-lived connection service is used here because editor parameters are
                // requested outside a run, where Parent's service is not used.
                using (ConnectionService connectionService = new ConnectionService())
                {
                    parameters = new object[] { ConnectionPointer.GetConnection(connectionService) };
                }
            }
            catch { }

            return parameters;
        }
    }
}
