/*
 * Runs Query through the data table select, then runs the child Tasks once for each returned row.
 * Each row's columns are published as workflow context variables and the row itself as the
 * workflow object. Outcomes are tallied into OutCount and ErrorCount. The loop stops on
 * cancellation, on a Break from a child, or on a failure when BreakOnFailure is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;

namespace Quaberia.Database.SQLite
{
	[Serializable]
	[TaskAttribute(Consts.Task.SQLiteRepeater, "Workflow")]
	[HelpLink(Consts.HelpLink.SQLiteRepeater)]
	public class SQLiteRepeater : SQLiteDataTableSelect, IRepeater, IContextVariableTask
	{
		[Browsable(false)]
		[XmlArrayItemAttribute("Task", Type = typeof(TaskSerializer))]
		public List<Task> Tasks { get; set; }

		public SQLiteRepeater()
			: base()
		{
			Name = Consts.Task.SQLiteRepeater;
			Tasks = new List<Task>();
		}

		protected override QuaberiaObject RunSQLiteInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			QuaberiaObject output = new QuaberiaObject();

			base.RunSQLiteInternal(progress, log, input);

			if (Success)
			{
				InCount = DataTable.Rows.Count;
				float rows = InCount;

				int i = 0;

				foreach (DataRow row in DataTable.Rows)
				{
					if (progress.Cancelled)
					{
						log.Debug("Task cancelled.", LogLevelEnum.Task);
						LastResult = ResultCode.Cancelled;
						break;
					}

					// These are replaced for every row, so children see only the current row's
					// columns.
					RunTime.ActiveWorkflow.ContextVariables = DataRowToVariables(row);
					RunTime.ActiveWorkflow.Object = row;

					// Children receive the parent's previous output, not the row. After the loop,
					// LastResult is whatever the last run produced unless a case below changes it.
					LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput, ChildTasksCanResume());

					// i is read before it is incremented and the division is done in float. With 4
					// rows the updates are therefore 0, 25, 50 and 75, and Complete finishes the
					// bar.
					progress.Update(Convert.ToInt32((i++ / rows) * 100));

					if (LastResult == ResultCode.Break)
					{
						log.Debug("Stop repeater called explicitly by a sub-task.", LogLevelEnum.Task);
						// A Break is a deliberate stop, so it ends the loop as a success.
						LastResult = ResultCode.Success;
						break;
					}
					else if (LastResult.Success())
					{
						OutCount++;
					}
					else
					{
						ErrorCount++;

						if (BreakOnFailure)
						{
							break;
						}
					}
				}

				RunTime.ActiveWorkflow.Object = null;

				// An Unknown result from the final child run is reported as Success.
				if (LastResult == ResultCode.Unknown)
					LastResult = ResultCode.Success;
			}
			else
			{
				LastResult = ResultCode.Fail;
			}

			progress.Complete();

			return output;
		}

		/// <summary>
		/// Makes one variable per column, named after the column. Null cells come through as
		/// DBNull.Value.
		/// </summary>
		private List<Variable> DataRowToVariables(DataRow row)
		{
			List<Variable> vars = new List<Variable>();

			foreach (DataColumn col in row.Table.Columns)
			{
				vars.Add(new Variable(col.ColumnName, row[col.ColumnName], false));
			}

			return vars;
		}

		public IEnumerable<string> GetContextVariableNames()
		{
			return null;
		}
	}
}
