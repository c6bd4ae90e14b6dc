using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Core.Forms;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The quaberia object type editor.
	/// </summary>
	public class QuaberiaObjectTypeEditor : UITypeEditor
	{
		/// <summary>
		/// Gets the edit style.
		/// </summary>
		/// <returns>
		/// The <see cref="UITypeEditorEditStyle"/>.
		/// </returns>
		/// <param name="context">
		/// The context.
		/// </param>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Edits the value.
		/// </summary>
		/// <returns>
		/// The <see cref="object"/>.
		/// </returns>
		/// <param name="context">
		/// The context.
		/// </param>
		/// <param name="provider">
		/// The provider.
		/// </param>
		/// <param name="value">
		/// The value.
		/// </param>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null)
			{
				return value;
			}

			QuaberiaObject quaberiaObject = new QuaberiaObject();
			
			try
			{
				_ = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				quaberiaObject = value == null ? new QuaberiaObject() : (QuaberiaObject)value;

				// Instances that are not tasks give the form a null task.
				using (QuaberiaObjectForm<TextEditor> f = new QuaberiaObjectForm<TextEditor>(quaberiaObject, context.Instance is Task ? context.Instance as Task : null))
				{
					// The property's display name is prefixed to the title. A null
					// PropertyDescriptor throws here and is logged.
					f.Text = string.Format("{0} - {1}", context.PropertyDescriptor.DisplayName, f.Text);
					if (f.ShowDialog() == DialogResult.OK)
					{
						quaberiaObject = f.QuaberiaObject;
					}
				}
			}
			catch (Exception ex)
			{
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(ex);
				}
			}
			finally
			{ }

			// After an error, this returns the value, or a new empty object if the value was null.
			return quaberiaObject;
		}
	}
}
