/*
 * Supplies the dashboard designer with the element types found in this assembly and with extra
 * parameters built from the edited dashboard's company connection. A connection service is opened
 * only long enough to resolve the dashboard's connection pointer, and the result becomes the
 * single parameter.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms.Design;
using WeltaFen.Sage200V6.Helpers;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Editors;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Sage200V6.Editors
{
    public class Sage200DashboardTypeEditor : DashboardTypeEditor
    {
        public override Assembly LoadDashboardElementsFrom { get { return System.Reflection.Assembly.GetExecutingAssembly(); } }

        public override object[] GetAdditionalParameters(ITypeDescriptorContext context)
        {
            if (context.Instance is Sage200Dashboard)
            {
                try
                {
                    Sage200Dashboard dashboard = (Sage200Dashboard)context.Instance;
                    object[] parameters = new object[1];
                    using (var cs = new ConnectionService())
                    {
                        parameters[0] = dashboard.ConnectionPointer.GetConnection(cs);
                    }
                    return parameters;
                }
                catch
                {
                    // Any failure while resolving the connection yields null instead of an array,
                    // so callers must cope with having no parameters.
                    return null;
                }
            }
            else
            {
                // Only Sage200Dashboard instances are supported; any other context instance is
                // rejected.
                throw new NotSupportedException("Expected a Sage200Dashboard task.");
            }
        }
    }
}
