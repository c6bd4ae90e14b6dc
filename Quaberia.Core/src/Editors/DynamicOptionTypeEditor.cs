using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms.Design;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// Drop-down editor that lists options from TOptionProvider. When the owning task has a
	/// matching ConnectionPointer, the connection it points to is passed to the provider.
	/// </summary>
	public class DynamicOptionTypeEditor<TOptionProvider, TConnection> : UITypeEditor
		where TOptionProvider : IDynamicOptionProvider<TConnection>, new()
		where TConnection : Connection
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null)
			{
				return value;
			}

			// Determine the Parent Task
			Task task = null;

			// If we're in a task context, the property will be "Task"
			if (context.Instance is Task)
			{
				task = (Task)context.Instance;
			}
			// Otherwise we need to look upwards a couple of levels to find it
			else
			{
				// Parent and Instance are read by reflection because ITypeDescriptorContext does
				// not expose them. If they are absent, the chain just yields null.
				var parent = context.GetType().GetProperties().FirstOrDefault(p => p.Name == "Parent")?.GetValue(context);

				var instance = parent?.GetType().GetProperties().FirstOrDefault(p => p.Name == "Instance")?.GetValue(parent);

				// We must be a setting since they don't contain a ParentTask
				if (instance != null && instance is Task)
				{
					task = (Task)instance;
				}
				// If instance is null or didn't contain a Task instance, try ParentTask instead
				else
				{
					var parentTask = context.Instance.GetType().GetProperties().FirstOrDefault(p => p.Name == "ParentTask")?.GetValue(context.Instance);

					if (parentTask != null && parentTask is Task)
					{
						task = (Task)parentTask;
					}
				}
			}

			if (task == null)
			{
				return value;
			}

			var quaberiaObject = new QuaberiaObject();
			// Stays null if the task has no pointer or the lookup fails. The selector must cope
			// with a null connection.
			TConnection connection = default(TConnection);

			try
			{
				// Get the connection pointer for this task, if one exists
				var connectionPointerProperty = task.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.PropertyType == typeof(ConnectionPointer<TConnection>)).FirstOrDefault();
				if (connectionPointerProperty != null)
				{
					var connectionPointer = (ConnectionPointer<TConnection>)connectionPointerProperty.GetValue(task);
					using (var connectionService = new ConnectionService())
					{
						connection = connectionPointer.GetConnection(connectionService);
					}
				}
			}
			catch (Exception e)
			{
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(e);
				}
			}

			try
			{
				var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				// The QuaberiaObject should always be null when this read-only 'Options' editor is opened, so just create a new one
				var quaberiaObjectValue = (QuaberiaObject)value ?? new QuaberiaObject();

				using (var selector = new DynamicOptionSelector<TOptionProvider, TConnection>(editorService, connection))
				{
					selector.Value = quaberiaObjectValue;

					editorService.DropDownControl(selector);

					quaberiaObject = selector.Value;
				}
			}
			catch (Exception e)
			{
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(e);
				}
			}

			// The original value is discarded, so a failure while showing the selector returns an
			// empty QuaberiaObject rather than the old value.
			return quaberiaObject;
		}
	}
}
