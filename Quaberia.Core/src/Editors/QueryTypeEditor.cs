using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.Forms;

namespace Quaberia.Core.Editors
{
	/// <summary>
	/// The query type editor.
	/// </summary>
	public class QueryTypeEditor : UITypeEditor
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

			object[] parameters;
			// Only tasks that implement IDatabaseQueryTask can be edited here; any other instance
			// throws NotSupportedException to the caller.
			if (context.Instance is Interfaces.IDatabaseQueryTask)
			{
				try
				{
					Interfaces.IDatabaseQueryTask databaseQueryTask = context.Instance as Interfaces.IDatabaseQueryTask;
					parameters = new object[] { databaseQueryTask.DatabaseConnection, databaseQueryTask.QueryParameters};
				}
				catch
				{
					// If reading the connection or the parameters throws, the form is opened with
					// null parameters instead of failing.
					parameters = null;
				}
			}
			else
			{
				throw new NotSupportedException("The task must implement the IDatabaseQueryTask interface.");
			}


			QuaberiaObject quaberiaObject = new QuaberiaObject();
			try
			{				
				_ = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				// A null value is replaced with an empty object, so the editor never returns null.
				quaberiaObject = value == null ? new QuaberiaObject() : (QuaberiaObject)value;
				
				// Instance must be a Task. If the cast fails, the exception is caught and
				// logged, and the object from line 248 is returned.
				using (QuaberiaObjectForm<QueryEditor> f = new QuaberiaObjectForm<QueryEditor>(quaberiaObject, (Task)context.Instance, parameters))
				{
					if (f.ShowDialog() == DialogResult.OK)
					{
						quaberiaObject = f.QuaberiaObject;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.StackTrace);
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Error(ex);
				}
			}
			finally
			{ }

			return quaberiaObject;
		}
	}
}
