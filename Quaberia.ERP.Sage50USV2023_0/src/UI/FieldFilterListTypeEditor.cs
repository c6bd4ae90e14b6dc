/*
 * Opens a modal form to edit a field filter list from a property grid, passing the enum type
 * argument of the edited object's base class so the form knows the item type. The edited list is
 * returned only when the form closes with OK, and any failure is logged and keeps the current
 * list.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Objects = Quaberia.ERP.Sage50USV2023_0.Objects;


namespace Quaberia.ERP.Sage50USV2023_0.UI
{
   public class FieldFilterListTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, instance or provider, no dialog is shown and the value comes back
            // untouched.
            if (context == null || context.Instance == null || provider == null)
                return value;

            Lookups.FieldFilterList fieldFilterList = new Lookups.FieldFilterList();
            try
            {
                _ = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // A null value starts from a new empty list, and a value of another type throws
                // here, so the empty list created above is returned.
                fieldFilterList = (Lookups.FieldFilterList)value ?? new Lookups.FieldFilterList();

                Type itemType = null;
                try
                {
                    // For a task deriving from BaseComExport<SomeEnum>, the immediate base type
                    // yields SomeEnum, and a non-generic base leaves itemType null.
                    Type t = context.Instance.GetType().BaseType;
                    if (t.GenericTypeArguments.Length > 0)
                    {
                        itemType = t.GenericTypeArguments[0];
                    }
                }
                catch (Exception)
                {
                    // Leave it if this throws an error
                }

                using (FieldFilterListForm fieldFilterListForm = new FieldFilterListForm(fieldFilterList, itemType))
                {
                    if (fieldFilterListForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        fieldFilterList = fieldFilterListForm.FieldFilterList;
                    }
                }
            }
            catch (Exception errorException)
            {
                if (Core.RunTime.CanLog)
                {
                    Core.RunTime.ActiveWorkflow.Log.Error(errorException);
                }
            }
            finally
            { }

            return fieldFilterList;
        }
    }
}
