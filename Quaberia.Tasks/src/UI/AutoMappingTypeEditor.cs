using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quaberia.Tasks.Objects;
using Quaberia.Core;
using System.Windows.Forms.Design;

namespace Quaberia.Tasks.UI
{
	#region AutoMapping 

	public class AutoMappingTypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without an edited instance or a service provider there is nothing to build the
			// dialog from, so the incoming value is handed back unchanged.
			if (context == null || context.Instance == null || provider == null) { return value; }

			AutoMapperConfig config = null;
			try
			{
				config = (AutoMapperConfig)value;

				IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

				// Other tasks name this editor too (Amazon Vendor Central exports): the form takes no task
				// for them, as it needs one only to hand to the XSLT Builder.
				using (AutoMapperConfigForm f = new AutoMapperConfigForm(config, context.Instance as AutoMapperTask))
				{
					if (f.ShowDialog() == DialogResult.OK)
					{
						config = f.GetMapping();

					}
				}
			}
			catch (Exception ex)
			{
				// Errors go to the workflow log when possible; otherwise a message box only in UI
				// mode, else nothing is reported.
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(ex);
				}
				else if (RunTime.UIMode)
				{
					MessageBox.Show(ex.Message, "Auto Mapper", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			finally
			{

			}

			// Returns the incoming value on Cancel or on an exception thrown before the dialog
			// confirms, so a failed edit leaves the property as it was.
			return config;
		}
	}

	#endregion
}
