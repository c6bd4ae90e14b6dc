using System;
using System.ComponentModel;
using System.Reflection;
using Quaberia.Dashboards.Core.Editors;

namespace Quaberia.Dashboards.Sage50.Editors
{
    /// <summary>
    /// Opens the dashboard designer with the element types of this assembly, passing the task's
    /// connection to the element editors.
    /// </summary>
    public class Sage50DashboardTypeEditor : DashboardTypeEditor
    {
        public override Assembly LoadDashboardElementsFrom
        {
            get { return Assembly.GetExecutingAssembly(); }
        }

        public override object[] GetAdditionalParameters(ITypeDescriptorContext context)
        {
            if (context.Instance is Sage50Dashboard dashboard)
            {
                return dashboard.GetAdditionalElementEditorParameters();
            }

            throw new NotSupportedException("Expected a Sage50Dashboard task.");
        }
    }
}
