/*
 * Defines the dashboard task for a Sage 200 company, exposing its page settings and connection
 * pointer in the property grid with custom editors. When run, the task resolves the connection
 * through the parent's connection service, hands it to the elements and builds the dashboard.
 * Success or failure is recorded in LastResult rather than thrown. At design time, the same
 * connection pointer gives element editors their extra parameters.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using WeltaFen.Sage200V6.Helpers;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Editors;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage200V6.Editors;

namespace Quaberia.Dashboards.Sage200V6
{
    [Quaberia.Core.Attributes.SystemAttribute("Accounting", Consts.SystemName)]
    public class Sage200Dashboard : Quaberia.Dashboards.Core.BaseDashboardTask, Quaberia.Core.Interfaces.ILicense
    {
        [CategoryAttribute("Dashboard Settings")]
        [DisplayNameAttribute("Dashboard")]
        [DescriptionAttribute("The configuration settings for the dashboard.")]
        [EditorAttribute(typeof(Quaberia.Dashboards.Sage200V6.Editors.Sage200DashboardTypeEditor), typeof(UITypeEditor))]
        public override DashboardPageSettings DashboardSettings { get; set; }

        [DescriptionAttribute("The connection to the Sage 200 company.")]
        [DisplayNameAttribute("Sage 200 Connection")]
        [CategoryAttribute("Connection Settings")]
        [EditorAttribute(typeof(ConnectionTypeEditor<Sage200Company>), typeof(UITypeEditor))]
        public
            ConnectionPointer<Sage200Company> ConnectionPointer { get; set; }

        /// <summary>
        /// The defaults give a new task a titled page and an empty connection pointer, so neither
        /// property is null before the user edits it.
        /// </summary>
        public Sage200Dashboard()
        {
            DashboardSettings = new DashboardPageSettings();
            DashboardSettings.Title = "Sage 200 Dashboard";
            ConnectionPointer = new ConnectionPointer<Sage200Company>();
        }

        protected override Quaberia.Core.Objects.QuaberiaObject RunInternal(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Objects.QuaberiaObject input)
        {
            Quaberia.Core.Objects.QuaberiaObject output = new Quaberia.Core.Objects.QuaberiaObject();
            try
            {
                Sage200Company connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                // A null connection is treated as a failure and logged, not as an exception.
                if (connection != null)
                {
                    // The connection is handed to the elements first, so the generation step that
                    // follows has it.
                    SetConnections<Sage200Company>(connection);
                    LastResult = GenerateDashboard();
                }
                else
                {
                    log.Error("No connection to Sage 200.");
                    LastResult = Quaberia.Core.Objects.ResultCode.Fail;
                }
            }
            catch (Exception exception)
            {
                log.Error(exception);
                LastResult = Quaberia.Core.Objects.ResultCode.Fail;
            }
            // The returned object is always a new, empty one; the outcome is reported only through
            // LastResult and the log.
            return output;
        }

        public override object[] GetAdditionalElementEditorParameters()
        {
            // Stays null if resolving the connection throws, so an element editor may receive no
            // parameters.
            object[] parameters = null;
            try
            {
                using (var cs = new ConnectionService())
                {
                    parameters = new object[] { ConnectionPointer.GetConnection(cs) };
                }
            }
            catch
            {
                // Do nothing
            }
            return parameters;
        }
    }
}
