using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using System.Collections.Generic;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The variable type editor.
	/// </summary>
	public class VariableTypeEditor : UITypeEditor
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

			List<Variable> variables = new List<Variable>();

			try
			{
				_ = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				// A null value makes the list copy below throw. The catch swallows it and null is
				// returned.
				variables = (List<Variable>)value;

				// The form edits a new list, so adding or removing variables before a cancel
				// leaves the property's own list unchanged.
				using (VariableForm variableForm = new VariableForm(new List<Variable>(variables)))
				{
					if (variableForm.ShowDialog() == DialogResult.OK)
					{
						variables = variableForm.Variables;
					}
				}
				
			}
			catch (Exception)
			{ }
			finally
			{
				
			}
            return variables;
		}
	}
}
