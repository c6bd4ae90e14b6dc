/*
 * Supplies a modal property-grid editor for ConnectionRepeaterSettings values. EditValue opens
 * ConnectionRepeaterSettingsForm with the current settings and returns the form's
 * ConnectionSettings only when the user clicks OK. The form needs no connection service and
 * nothing from the edited instance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quaberia.Core;
using Quaberia.Tasks.Objects;
using Quaberia.Tasks.UI;

namespace Quaberia.Tasks.Editors
{
    #region ConnectionRepeaterSettingsTypeEditor Class
    public class ConnectionRepeaterSettingsTypeEditor : System.Drawing.Design.UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, instance or provider, the value is returned untouched.
            if ((context == null) || (context.Instance == null) | (provider == null))
                return value;

            ConnectionRepeaterSettings settings = null;

            try
            {
                settings = (ConnectionRepeaterSettings)value;

                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                using (ConnectionRepeaterSettingsForm form = new ConnectionRepeaterSettingsForm())
                {
                    form.ConnectionSettings = settings;

                    // Any result other than OK leaves settings as the incoming value.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        settings = form.ConnectionSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed cast leaves settings null, so null is returned; later failures return
                // the incoming value.
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Error(ex);
                else if (RunTime.UIMode)
                    MessageBox.Show(ex.Message, "Connection Repeater", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { }

            return settings;
        }
    }
    #endregion ConnectionRepeaterSettingsTypeEditor Class
}
