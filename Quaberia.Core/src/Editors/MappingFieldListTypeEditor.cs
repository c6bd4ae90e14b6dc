using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.Forms;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The mapping field list uitypeeditor.
	/// </summary>
	public class MappingFieldListTypeEditor : UITypeEditor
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
			// Without a component instance or a service provider there is nothing to edit, so the
			// incoming value is returned unchanged.
			if (context == null || context.Instance == null || provider == null)
			{
				return value;
			}

			IWindowsFormsEditorService service;
			List<MappingField> mappingFields = null;
			
			try
			{
				service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				
				if (value != null)
				{
					// The value must be a List<MappingField>; any other type throws here, and the
					// catch below returns null.
					mappingFields = (List<MappingField>)value;
				}

				// A null list is passed to the form as is when the property has no value yet.
				using (MappingFieldListForm mappingFieldListForm = new MappingFieldListForm(mappingFields))
				{
					if (service.ShowDialog(mappingFieldListForm) == DialogResult.OK)
					{
						mappingFields = mappingFieldListForm.MappingFields;
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged only when a workflow log is available. The method then
				// returns whatever mappingFields held at that point.
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(ex);
				}
			}
			finally
			{
				service = null;
			}

			// If the value was null and the dialog was cancelled, this returns null.
			return mappingFields;																
		}
	}
}
