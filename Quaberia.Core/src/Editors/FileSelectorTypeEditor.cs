using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The file selector type editor.
	/// </summary>
	public class FileSelectorTypeEditor : UITypeEditor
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
				oFD.CheckFileExists = false;
				oFD.Multiselect = false;
				oFD.Title = "File Selector";
				string file = (string)value;
				// The current path is preselected in the dialog.
				oFD.FileName = (string)value;
				using (oFD)
				{
					if (oFD.ShowDialog() == DialogResult.OK)
						file = oFD.FileName;
				}

				// Cancelling returns the original path.
				return file;
			}
			finally { }
		}
	}
}
