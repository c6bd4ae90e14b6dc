/*
 * Shows a drop-down picker in a property grid for choosing a connection pointer of type T.
 * EditValue gets the editor service from the provider, fills a picker form with the current
 * pointer, shows it, and returns the pointer the form holds once it closes. The service is kept in
 * a field only while one EditValue call runs.
 */
using Internetware.Licensing;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Editors
{
	public class ConnectionTypeEditor<T> : UITypeEditor
		where T : Connection
	{
		private IWindowsFormsEditorService _editorService;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a context, an instance or a provider there is nothing to host the drop-down,
			// so the incoming value is returned unchanged.
			if (context == null || context.Instance == null || provider == null)
			{
				return value;
			}

			// If anything fails before the cast below, this stays null, so EditValue then returns
			// null rather than the incoming value.
			ConnectionPointer<T> connectionPointer = null;

			try
			{
				//Get the incoming connection value
				_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (value != null)
				{
					connectionPointer = (ConnectionPointer<T>)value;
				}

				// If we have a desktop license currently, we're in admin mode
				var isAdmin = Manager.GetMetadata("Quaberia.exe", "RUNTIME") == "true";

				using (var connectionPicker = new Forms.ConnectionPickerForm<T>(_editorService, isAdmin))
				{
					try
					{
						// An error while filling the picker is only logged, so the drop-down still
						// opens.
						connectionPicker.ConnectionPointer = connectionPointer;
					}
					catch (Exception e)
					{
						if (RunTime.CanLog)
						{
							RunTime.ActiveWorkflow.Log.Error(e);
						}
					}

					//Show the dropdown
					_editorService.DropDownControl(connectionPicker);

					//Update the value
					connectionPointer = connectionPicker.ConnectionPointer;
				}
			}
			catch (Exception e)
			{
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(e);
				}
			}
			finally
			{
				_editorService = null;
			}

			return connectionPointer;
		}

		private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
		{
			_editorService.CloseDropDown();
		}
	}
}
