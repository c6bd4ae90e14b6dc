/*
 * Modal property-grid editor for a PropertyExportSettings value held by an ObjectExportSettings.
 * EditValue first needs an object type and the owning ExportObjects task, recovering the task by
 * reflection when it has not been set yet. It then resolves and connects that task's HubSpot
 * connection and shows PropertyExportSettingsForm with a new API client. The value is replaced
 * only when the dialog returns OK. Any other outcome returns the value as it stood.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Objects;
using Quaberia.CRM.HubSpot.Tasks;

namespace Quaberia.CRM.HubSpot.UI
{
    internal class PropertyExportSettingsTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //check parameters
            if (context == null || context.Instance == null || provider == null)
            {
                // Without a context instance or a provider there is nothing to edit, so the
                // incoming value is returned unchanged.
                return value;
            }

            IWindowsFormsEditorService editorService = null;
            PropertyExportSettings setting = null;

            try
            {
                // Assigned first so that every later return gives this value. If this cast throws,
                // setting stays null, and the catch path returns null.
                setting = (PropertyExportSettings)value;

                //get the editor service from provider
                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // Assumes the edited property belongs to an ObjectExportSettings. Any other owner
                // throws here and falls into the catch.
                var parentSetting = (ObjectExportSettings)context.Instance;

                var hubSpotObjectType = (string)parentSetting.ObjectType;

                if (string.IsNullOrEmpty(hubSpotObjectType))
                {
                    MessageBox.Show(
                        $"Please select an Object Type in the task settings.\n\nThis is required before selecting which properties you want to include in the exported data.",
                        "No Object Type",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                    return value;
                }

                //The UI Editor seems to clear potentially important references when it FIRST opens a form.
                if (parentSetting.ParentTask == null)
                {
                    // Reads a public property named Parent from the context by reflection, then a
                    // property named Instance from that object. When either is missing, the ?.
                    // chain yields null and ParentTask stays unset.
                    var parentObject = context.GetType().GetProperties().FirstOrDefault(p => p.Name == "Parent")?.GetValue(context);

                    if (parentObject?.GetType().GetProperties().FirstOrDefault(p => p.Name == "Instance")?.GetValue(parentObject) is ExportObjects parentTask)
                    {
                        parentSetting.ParentTask = parentTask;
                    }
                }

                // Without the owning task there is no connection pointer, so the edit is dropped
                // without a message.
                if (parentSetting.ParentTask == null)
                {
                    return value;
                }

                if (parentSetting.ParentTask.ConnectionPointer.IsConnectionSet)
                {
                    HubSpotConnection connection;
                    // The connection service is disposed once the connection is resolved. The
                    // connection object itself is still used below.
                    using (var connectionService = new ConnectionService())
                    {
                        connection = parentSetting.ParentTask.ConnectionPointer.GetConnection(connectionService);
                    }

                    // Logs to the active workflow when logging is available. Otherwise it logs to
                    // a NullLog, which discards messages.
                    connection.Connect(PersistentConnectionService.Instance, RunTime.CanLog ? RunTime.ActiveWorkflow.Log : new NullLog());
                    var apiClient = new HubSpotApiClient(connection);

                    using (var editorForm = new PropertyExportSettingsForm(setting, hubSpotObjectType, apiClient, connection.PropertyHelper))
                    {
                        // Only OK replaces setting with the form's result. Cancel keeps the
                        // original object.
                        if (editorService.ShowDialog(editorForm) == DialogResult.OK)
                        {
                            setting = editorForm.GetPropertyExportSettings();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("You must select a HubSpot connection before configuring the properties.", "Properties", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Errors go to the workflow log if there is one, else to a message box in UI mode,
                // else nowhere. In every case the method still returns setting.
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
                else if (RunTime.UIMode)
                {
                    MessageBox.Show(ex.Message, "Properties", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                editorService = null;
            }

            return setting;
        }
    }
}
