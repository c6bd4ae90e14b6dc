using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System;
using System.Windows.Forms.Design;
using Quaberia.Core.Objects;
using Quaberia.Core.Forms;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The single task type editor.
	/// </summary>
	public class SingleTaskTypeEditor : UITypeEditor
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

				// The value must be a task. If the value is null, reading Name on the next lines
				// throws, and the catch returns the value unchanged.
				Task task = (Task)value;

				using (TaskEditorForm taskEditorForm = new TaskEditorForm())
				{
					taskEditorForm.Task = task;
					taskEditorForm.Text = task.Name + " Editor";
					DialogResult result = taskEditorForm.ShowDialog();

					if (result == DialogResult.OK)
					{
						task = taskEditorForm.Task;
					}
					else if (result == DialogResult.Cancel)
					{
						// Cancel restores the original task. Any other result that is not OK also
						// leaves the original task in place.
						task = (Task)value;
					}
				}
				return task;
			}
			catch
			{
				// Any failure returns the original value, so the property is never cleared by an
				// error.
				return value;
			}
			finally
			{ }
		}
	}
}
