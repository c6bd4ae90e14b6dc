using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The multi file selector type editor.
	/// </summary>
	public class MultiFileSelectorTypeEditor : UITypeEditor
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
			// With no instance, the base style is used, so no editor button is offered.
			if (context == null || context.Instance == null)
				return base.GetEditStyle(context);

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

				OpenFileDialog oFD = new OpenFileDialog();
				oFD.Filter = "All Files (*.*)|*.*";
				oFD.DefaultExt = "*.*";
				// Names of files that do not exist yet are accepted.
				oFD.CheckFileExists = false;
				oFD.Multiselect = true;
				oFD.Title = "Multi File Selector";
				// The value must be a string array or null; any other type throws out of this
				// method.
				string[] files = (string[])value;
				
				using (oFD)
				{
					// Cancelling keeps the original array.
					if (oFD.ShowDialog() == DialogResult.OK)
						files = oFD.FileNames;
				}

				return files;
			}
			finally { }
		}
	}
}
