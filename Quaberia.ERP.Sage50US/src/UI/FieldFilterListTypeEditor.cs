namespace Quaberia.ERP.Sage50US.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;

    using Quaberia.ERP.Sage50US.Lookups;

    using Quaberia.Core;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Represents a Type Editor to edit a Field Filter List.
    /// </summary>
    public class FieldFilterListTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the edit style for the custom UI.
        /// </summary>
        /// <param name="context">The package context.</param>
        /// <returns>The editor style.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Shows the Editor form custom UI.
        /// </summary>
        /// <param name="context">The package context.</param>
        /// <param name="provider">The service provider.</param>
        /// <param name="value">The current value.</param>
        /// <returns>The edit value.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an edited instance or a service provider, the incoming value is
            // returned unchanged and no dialog opens.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService editorService = null;
            FieldFilterList list = new FieldFilterList();

            try
            {
                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // A null value becomes an empty list, so the dialog always gets a list to edit.
                list = (FieldFilterList)value ?? new FieldFilterList();

                Type sageType = null;

                try
                {
                    // The record type is the first generic argument of the edited instance's
                    // direct base class. When that base is not generic, sageType stays null and
                    // the form opens without a type.
                    Type baseTableType = context.Instance.GetType().BaseType;
                    if (baseTableType.GenericTypeArguments.Length > 0)
                    {
                        sageType = baseTableType.GenericTypeArguments[0];
                    }
                }
                catch (Exception)
                {
                    // do nothing
                }

                using (FieldFilterListForm field = new FieldFilterListForm(list, sageType))
                {
                    // On any result other than OK, the list passed in, or the new empty one, is
                    // kept. This way the property never receives null from the dialog.
                    if (field.ShowDialog() == DialogResult.OK)
                    {
                        list = field.FieldFilterList;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only when a workflow log is available and are otherwise
                // swallowed. The list as it stood at that point is returned.
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }
            finally
            {
                editorService = null;
            }

            return list;
        }
    }
}
