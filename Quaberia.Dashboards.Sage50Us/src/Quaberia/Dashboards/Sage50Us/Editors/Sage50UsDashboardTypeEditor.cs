using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Dashboards.Core.Editors;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sage50Us;

namespace Quaberia.Dashboards.Sage50Us.Editors
{
    /// <summary>
    /// Represents a type editor for Sage 50 US dashboards.
    /// </summary>
    public class Sage50UsDashboardTypeEditor : DashboardTypeEditor
    {
        /// <summary>
        /// Gets the assembly from which dashboard elements are loaded.
        /// </summary>
        public override Assembly LoadDashboardElementsFrom
        {
            // Elements are discovered by reflection in this assembly, so a new element class
            // appears in the editor only if it lives here.
            get
            {
                return Assembly.GetExecutingAssembly();
            }
        }

        /// <summary>
        /// Retrieves additional parameters required for the dashboard type editor.
        /// </summary>
        /// <param name="context">The type descriptor context.</param>
        /// <returns>An array of additional parameters.</returns>
        public override object[] GetAdditionalParameters(ITypeDescriptorContext context)
        {
            object[] additionalParameters;
            // The editor is only valid on this dashboard task; any other instance is a usage error
            // and throws instead of returning null.
            if (context.Instance is Sage50UsDashboard)
            {
                try
                {
                    Sage50UsDashboard dashboardTask = (Sage50UsDashboard)context.Instance;

                    additionalParameters = new object[1];
                    // The connection service is disposed after the lookup, so the editor receives
                    // only the resolved connection object.
                    using (ConnectionService connectionService = new ConnectionService())
                    {
                        additionalParameters[0] = dashboardTask.ConnectionPointer.GetConnection(connectionService);
                    }
                }
                catch
                {
                    // Any failure resolving the connection yields null, letting the editor open
                    // without a connection rather than fail.
                    additionalParameters = null;
                }
            }
            else
            {
                throw new NotSupportedException("Expected a Sage50UsDashboard task.");
            }

            return additionalParameters;
        }
    }
}
