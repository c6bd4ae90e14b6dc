/*
 * Provides a modal property-grid editor for a Sage Intacct query filter. EditValue opens the
 * filter form with the current filter's operator and items and returns the filter the form exposes
 * afterwards. Exceptions are logged when logging is available and are otherwise swallowed.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model;
using Quaberia.ERP.SageIntacct.Tasks;
using Quaberia.ERP.SageIntacct.UI;

namespace Quaberia.ERP.SageIntacct.Editors
{
    public class QuaberiaSageIntacctFilterEditor : UITypeEditor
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

            QuaberiaSageIntacctFilter quaberiaSageIntacctFilter = null;

            try
            {
                var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (value != null)
                {
                    // A value that is not a QuaberiaSageIntacctFilter throws here; the catch then
                    // leaves the result null.
                    quaberiaSageIntacctFilter = ((QuaberiaSageIntacctFilter)value);
                }
                else
                {
                    quaberiaSageIntacctFilter = new QuaberiaSageIntacctFilter();
                }

                // When value is null an empty filter is edited, so a new filter can be created.
                using (QuaberiaSageIntacctFilterEditorForm form = new QuaberiaSageIntacctFilterEditorForm(
                           quaberiaSageIntacctFilter.Operator,
                           quaberiaSageIntacctFilter.FilterItems))
                {
                    // The dialog result is not checked: the returned filter is whatever the form
                    // exposes after closing, however it was closed.
                    form.ShowDialog();
                    quaberiaSageIntacctFilter = form.QuaberiaSageIntacctFilter;
                }
            }
            catch (Exception exception)
            {
                // No rethrow in either case, so the method returns the filter as it stood when the
                // exception occurred.
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(exception);
                }
            }
            finally
            {

            }

            return quaberiaSageIntacctFilter;
        }
    }
}
