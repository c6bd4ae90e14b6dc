using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Quaberia.Core.Objects;
using Quaberia.Core.Forms;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The fail task type editor.
	/// </summary>
	public class FailTaskTypeEditor : UITypeEditor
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

			try
			{
				_ = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				// The value must implement ITask or be null.
				ITask task = (ITask)value;

				using (TaskPickerForm taskPickerForm = new TaskPickerForm())
				{
					taskPickerForm.Task = task;
					DialogResult result = taskPickerForm.ShowDialog();

					if (result == DialogResult.OK)
					{
						task = taskPickerForm.Task;
					}
					else if (result == DialogResult.Abort)
					{
						// Abort clears the task, while Cancel keeps the current task.
						task = null;
					}
				}
				return task;
			}
			finally { }
		}
	}
}
