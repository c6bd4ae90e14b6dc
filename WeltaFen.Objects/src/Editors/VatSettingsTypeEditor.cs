/*
 * Lets a property grid edit a VatSettings value through a modal VatSettingsForm, and hands back
 * the form's settings only when the user confirms with OK.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using WeltaFen.Objects.UI;

namespace WeltaFen.Objects.Editors
{
    public class VatSettingsTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no context, instance or provider, the incoming value is returned untouched.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            VatSettings vatSettings = new VatSettings();

            try
            {
                IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                vatSettings = (VatSettings)value ?? new VatSettings();

                using (VatSettingsForm form = new VatSettingsForm(vatSettings))
                {
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        vatSettings = form.VatSettings;
                    }
                }
            }
            catch (Exception) { }
            finally { }

            // On Cancel this is the incoming value, or a new VatSettings when that value was null.
            // If anything throws, the exception is swallowed and the last value assigned is
            // returned.
            return vatSettings;
        }
    }
}
