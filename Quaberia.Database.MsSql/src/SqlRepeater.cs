/*
 * Runs its child task list once for each row the query returns. The inherited SqlDataTableSelect
 * step fills DataTable. For each row, the columns become the workflow's context variables and the
 * row becomes the workflow's current object, then Tasks run against the parent's previous output.
 * A Break from the children ends the loop as Success, a failed row counts toward ErrorCount and
 * stops the loop when BreakOnFailure is set, and cancellation ends it as Cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Database.MsSql;
using System.Data;

namespace Quaberia.Database.MsSql
{
    [Serializable]
    [Task("MS SQL Repeater", "Workflow")]
    [HelpLink("database/ms-sql-repeater.html")]
    public class SqlRepeater : SqlDataTableSelect, IRepeater, IContextVariableTask
    {
        #region Editable properties

        [Browsable(false), XmlArrayItem("Task", typeof(TaskSerializer))]
        public List<Core.Task> Tasks { get; set; }

        #endregion

        public SqlRepeater()
        {
            Name = "MS SQL Repeater";

            Tasks = new List<Core.Task>();
        }

        /// <summary>
        /// Runs this task
        /// </summary>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input for this task</param>
        /// <returns>The result of this task</returns>
        protected override QuaberiaObject RunMsSqlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            // Select query and build table object
            base.RunMsSqlInternal(progress, log, input);

            // If the select did not succeed, no child task runs and LastResult keeps the select's
            // result.
            if (Success)
            {
                // Iterate rows
                float count = InCount = DataTable.Rows.Count;
                int pos = 0;
                foreach (DataRow row in DataTable.Rows)
                {
                    #region Check for cancellation

                    if (progress.Cancelled)
                    {
                        log.Debug("Task cancelled.");
                        LastResult = ResultCode.Cancelled;
                        break;
                    }

                    #endregion

                    #region Run child tasks

                    RunTime.ActiveWorkflow.ContextVariables = DataRowToVariables(row);
                    RunTime.ActiveWorkflow.Object = row;

                    // Every row receives Parent.PreviousOutput as input, not the output of the
                    // previous row's run.
                    LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput, ChildTasksCanResume());
                    // pos is read before it is incremented, so with 4 rows the updates are 0, 25,
                    // 50 and 75 percent; Complete then reports the end.
                    progress.Update(Convert.ToInt32((pos++ / count) * 100));

                    #endregion

                    #region Check for stop

                    if (LastResult == ResultCode.Break)
                    {
                        log.Debug("Stop repeater called explicitly by a sub-task.");
                        LastResult = ResultCode.Success;
                        break;
                    }

                    #endregion

                    #region Result processing

                    if (LastResult.Success())
                    {
                        OutCount++;
                    }
                    else
                    {
                        ErrorCount++;
                        if (BreakOnFailure) break;
                    }

                    #endregion
                }

                // Clears the current row object once the loop ends.
                RunTime.ActiveWorkflow.Object = null;

                // A leftover Unknown result from the children is reported as Success.
                if (LastResult == ResultCode.Unknown)
                {
                    LastResult = ResultCode.Success;
                }
            }

            progress.Complete();
            return result;
        }

        private List<Variable> DataRowToVariables(DataRow row)
        {
            var variables = new List<Variable>();

            foreach (var col in row.Table.Columns)
            {
                // Adds one variable per column, named after the column and holding the row's value
                // for it (DBNull.Value for a SQL NULL).
                variables.Add(new Variable((col as DataColumn).ColumnName, row[(col as DataColumn).ColumnName], false));
            }

            return variables;
        }

        public IEnumerable<string> GetContextVariableNames()
        {
            return null;
        }
    }
}
