/*
 * Lets a property grid edit IntegrationReportSettings in a modal dialog. GetEditStyle returns
 * Modal, so the grid offers a button that calls EditValue. EditValue passes the current settings,
 * or new ones if they are null, to IntegrationReportForm. It returns the form's settings when the
 * user confirms with OK. Otherwise it returns the object it handed to the form.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Quaberia.Internet.Email.Objects.IntegrationReporting;
using Quaberia.Internet.Email.UI;
using Quaberia.Core;

namespace Quaberia.Internet.Email.Editors
{
    public class IntegrationReportSettingsTypeEditor : UITypeEditor 
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context instance or a service provider, value is returned unchanged and no
            // form is opened.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IntegrationReportSettings reportSettings = new IntegrationReportSettings();
            try
            {
                // Get the editor service
                IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)
                   provider.GetService(typeof(IWindowsFormsEditorService));
                
                // If value is some other type, the cast throws. The catch then logs the error, and
                // the method returns the empty settings made just above.
                reportSettings = (IntegrationReportSettings)value;
                if (reportSettings == null)
                {
                    reportSettings = new IntegrationReportSettings();
                }
                using (var editor = new IntegrationReportForm())
                {
                    editor.ReportSettings = reportSettings;
                    // Any result other than OK keeps reportSettings as it was handed to the form.
                    if (editor.ShowDialog() == DialogResult.OK)
                    {
                        reportSettings = editor.ReportSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged only when RunTime.CanLog is true. Either way, the method
                // still returns a settings object.
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }
            return reportSettings;
        }
    }
}
