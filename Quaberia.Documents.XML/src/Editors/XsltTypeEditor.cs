/*
 * Lets a property grid edit an XSLT value through a modal dialog. EditValue wraps the current
 * value, or a new empty QuaberiaObject when it is null, in a QuaberiaObjectForm hosting XsltEditor
 * for the task being edited. The dialog's object is taken only on OK; otherwise the starting
 * object comes back. Any exception is written to the console, logged when the runtime allows it,
 * and never rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Documents.XML.Forms;
using Quaberia.Core.Forms;

namespace Quaberia.Documents.XML.Editors
{
    public class XsltTypeEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context instance or service provider, the value is handed back unchanged
            // and no form opens.
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            QuaberiaObject fileName = null;
            
            try
            {
                var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // A value that is not a QuaberiaObject makes this cast throw, so fileName stays
                // null and null is returned.
                fileName = (QuaberiaObject)value ?? new QuaberiaObject();

                // context.Instance is cast to Core.Task, so a property on any other kind of object
                // throws here and ends in the catch below.
                using (var xsltPopup = new QuaberiaObjectForm<XsltEditor>(fileName, (Core.Task)context.Instance))
                {
                    if (xsltPopup.ShowDialog() == DialogResult.OK)
                    {
                        fileName = xsltPopup.QuaberiaObject;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);

                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }

            return fileName;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;
    }
}
