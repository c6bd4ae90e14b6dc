/*
 * Provides a modal property-grid editor for the relationship lookup settings of a Sage Intacct
 * export task. EditValue acts only when the edited object is a SageIntacctBaseExportTask. It
 * resolves that task's connection and opens the relationship fields form, seeded from the current
 * settings or from a new settings object. It then writes the form's choices back onto that object.
 * Exceptions are logged to the active workflow when logging is available, and rethrown otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.ERP.SageIntacct.Model;
using Quaberia.ERP.SageIntacct.Tasks;
using Quaberia.ERP.SageIntacct.UI;

namespace Quaberia.ERP.SageIntacct.Editors
{
    public class QuaberiaSaIntacctRelationshipFieldsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, instance or provider the value is returned unchanged.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService editorService = null;
            QuaberiaSageIntacctLookupSettings lookupSettingPointer = null;

            try
            {
                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // For any other instance type no form is shown and the method returns null,
                // because lookupSettingPointer is never assigned.
                if (typeof(SageIntacctBaseExportTask).IsAssignableFrom(context.Instance.GetType()))
                {
                    var baseExport = (SageIntacctBaseExportTask)context.Instance;

                    string object_name = baseExport.ObjectName;
                    var connection = baseExport.ConnectionPointer.GetConnection(new ConnectionService()) as SageIntacctConnection;

                    // The as cast gives null when the resolved connection is not a Sage Intacct
                    // one, so the user is warned and the original value is kept.
                    if (connection == null)
                    {
                        MessageBox.Show("Please ensure you have selected a valid Sage Intacct connection before launching the relationship fields editor.");
                        return value;
                    }

                    // A value of another type throws InvalidCastException here, which the catch
                    // below handles.
                    lookupSettingPointer = (QuaberiaSageIntacctLookupSettings)value ?? new QuaberiaSageIntacctLookupSettings();

                    using (var form = new QuaberiaSageIntacctRelationshipFieldsEditorForm(
                        connection,
                        object_name,
                        lookupSettingPointer.Lookup,
                        lookupSettingPointer.RelationshipLookups,
                        lookupSettingPointer.RelationshipFields))
                    {
                        // RelationshipFields is taken from the form only when the dialog closes
                        // with OK.
                        if (editorService.ShowDialog(form) == DialogResult.OK)
                        {
                            lookupSettingPointer.RelationshipFields = form.RelationshipFields;
                        }

                        // Lookup and RelationshipLookups are copied back whatever the dialog
                        // result, so a cancelled dialog still applies the form's values for these
                        // two.
                        lookupSettingPointer.Lookup = form.Lookup;
                        lookupSettingPointer.RelationshipLookups = form.RelationshipLookups;
                    }

                    // When value was non-null this is the same instance, now modified, rather than
                    // a copy.
                    return lookupSettingPointer;
                }
            }
            catch (Exception exception)
            {
                // When logged, execution falls through and returns whatever lookupSettingPointer
                // held when the exception occurred, possibly null.
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(exception);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                editorService = null;
            }
            return lookupSettingPointer;
        }
    }
}
