/*
 * Property-grid editor that edits a DashboardPageSettings value in a modal DashboardForm dialog.
 * EditValue starts from the existing settings, or new defaults when the value is null. It builds
 * the dialog from the assembly a subclass names in LoadDashboardElementsFrom, plus any extra
 * parameters from GetAdditionalParameters. The dialog's settings replace the value only when the
 * user confirms with OK.
 */
using System;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quaberia.Core;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Core.UI;

namespace Quaberia.Dashboards.Core.Editors
{
    public abstract class DashboardTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an instance or a provider, the value is handed back unchanged, so
            // the grid records no edit.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            DashboardPageSettings settings = new DashboardPageSettings();

            try
            {
                IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                settings = (DashboardPageSettings)(value ?? new DashboardPageSettings());

                var additionalParams = GetAdditionalParameters(context);
                using (DashboardForm dialog = new DashboardForm(LoadDashboardElementsFrom, additionalParams))
                {
                    dialog.Dashboard = settings;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        settings = dialog.Dashboard;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only when logging is available. The method still returns
                // settings as they stood, which is a fresh default object if the failure came
                // before or during the cast of the value.
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }

            return settings;
        }

        public abstract Assembly LoadDashboardElementsFrom { get; }

        /// <summary>
        /// Subclasses override this to pass extra arguments to the dialog; the base passes null.
        /// </summary>
        public virtual object[] GetAdditionalParameters(System.ComponentModel.ITypeDescriptorContext context)
        {
            return null;
        }
    }
}
