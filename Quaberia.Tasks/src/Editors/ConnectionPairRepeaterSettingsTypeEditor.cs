/*
 * Supplies a modal property-grid editor for ConnectionPairRepeaterSettings values. EditValue opens
 * ConnectionPairRepeaterSettingsForm with the current settings and returns the form's settings
 * when the user confirms with OK. The form gets a new connection service along with the edited
 * ConnectionPairRepeater's Tasks and its Parent's Variables. Errors are logged to the active
 * workflow when possible, or shown in a message box in UI mode.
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
    #region ConnectionPairRepeaterSettingsTypeEditor Class
    public class ConnectionPairRepeaterSettingsTypeEditor : System.Drawing.Design.UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, instance or provider, the value comes back unchanged and no form
            // opens.
            if ((context == null) || (context.Instance == null) | (provider == null))
                return value;

            ConnectionPairRepeaterSettings settings = null;

            try
            {
                settings = (ConnectionPairRepeaterSettings)value;

                // The edited instance must be a ConnectionPairRepeater; otherwise the cast throws
                // and the catch below runs.
                ConnectionPairRepeater connRep = (ConnectionPairRepeater)context.Instance;

                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // The form and the service are both disposed when the dialog closes, however it
                // closes.
                using (Core.Connections.ConnectionService service = new Core.Connections.ConnectionService())
                {
                    using (ConnectionPairRepeaterSettingsForm form = new ConnectionPairRepeaterSettingsForm(service, connRep.Tasks, connRep.Parent.Variables))
                    {
                        form.Settings = settings;

                        // Cancel or close keeps the incoming settings.
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            settings = form.Settings;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the cast of value failed, settings is still null and null is returned; a
                // later failure returns the incoming value.
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Error(ex);
                else if (RunTime.UIMode)
                    MessageBox.Show(ex.Message, "Connection Pair Repeater", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { }

            return settings;
        }
    }
    #endregion ConnectionPairRepeaterSettingsTypeEditor Class
}
