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
using Quaberia.Dashboards.Sage50.Editors;
using Quaberia.Sage.Sage50.Objects;

namespace Quaberia.Dashboards.Sage50
{
    /// <summary>
    /// Dashboard task over one Sage 50 company: each element runs its queries through the task's
    /// connection.
    /// </summary>
    [SystemAttribute("Accounting", "Sage 50 Dashboards")]
    public class Sage50Dashboard : BaseDashboardTask, ILicense
    {
        [Category("Dashboard Settings")]
        [DisplayName("Dashboard")]
        [Description("The configuration settings for the dashboard.")]
        [Editor(typeof(Sage50DashboardTypeEditor), typeof(UITypeEditor))]
        public override DashboardPageSettings DashboardSettings { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Sage 50 Connection")]
        [Description("The connection to the Sage 50 company.")]
        [Editor(typeof(ConnectionTypeEditor<Sage50Company>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage50Company> ConnectionPointer { get; set; }

        public Sage50Dashboard()
        {
            DashboardSettings = new DashboardPageSettings() { Title = "Sage 50 Dashboard" };
            ConnectionPointer = new ConnectionPointer<Sage50Company>();
        }

        /// <summary>
        /// The outcome is reported only through LastResult: a missing connection or any exception
        /// is logged and fails the task.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            try
            {
                var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (connection != null)
                {
                    SetConnections(connection);
                    LastResult = GenerateDashboard();
                }
                else
                {
                    log.Error("No connection to Sage 50.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            return new QuaberiaObject();
        }

        /// <summary>
        /// Gives element editors the connection; null when it can't be looked up.
        /// </summary>
        public override object[] GetAdditionalElementEditorParameters()
        {
            try
            {
                using (ConnectionService connectionService = new ConnectionService())
                {
                    return new object[] { ConnectionPointer.GetConnection(connectionService) };
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
