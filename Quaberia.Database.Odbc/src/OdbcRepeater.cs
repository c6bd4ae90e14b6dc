/*
 * Repeats its child tasks once for each row of the ODBC result. The inherited data-table select
 * fills DataTable. Then, for each row, the columns are published as workflow context variables and
 * the row itself as the workflow object before Tasks run. Counters record rows read, succeeded and
 * failed. The loop stops on cancellation, on a Break result from a child, or on the first failure
 * when BreakOnFailure is set. The workflow object is cleared after the loop, but the last row's
 * context variables remain.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using System.Xml.Serialization;

namespace Quaberia.Database.Odbc
{
    [Serializable()]
    [Task("ODBC Repeater", "Workflow")]
    [HelpLink(Consts.HelpLink.OdbcRepeater)]
    public class OdbcRepeater : OdbcDataTableSelect, IRepeater, IContextVariableTask
    {
        /// <summary>
        /// The tasks to repeat
        /// </summary>
        [Browsable(false)]
        [XmlArrayItem("Task", Type = typeof(TaskSerializer))]
        public List<Quaberia.Core.Task> Tasks { get; set; }

        public OdbcRepeater()
        {
            this.Name = "ODBC Repeater";
            this.Tasks = new List<Quaberia.Core.Task>();
        }

        protected override QuaberiaObject RunODBCInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();
            // An exception from the base select propagates to BaseOdbcTask.RunInternal instead of
            // reaching the Fail branch below; this.Success is read only after it returns.
            base.RunODBCInternal(progress, log, input);

            if (this.Success)
            {
                float rowCount;
                int counter, numRows;

                // InCount is the total number of rows fetched, however many are processed before
                // the loop stops.
                this.InCount = numRows = this.DataTable.Rows.Count;
                rowCount = numRows;
                counter = 0;

                foreach (DataRow row in this.DataTable.Rows)
                {
                    if (progress.Cancelled == true)
                    {
                        log.Debug("Task cancelled.");
                        this.LastResult = Core.Objects.ResultCode.Cancelled;
                        break;
                    }

                    // Each iteration replaces the whole context-variable list, so values from the
                    // previous row do not carry over.
                    RunTime.ActiveWorkflow.ContextVariables = DataRowToVariables(row);
                    RunTime.ActiveWorkflow.Object = row;

                    // Children receive the parent's previous output as input, not this task's
                    // input, and their combined result becomes LastResult.
                    this.LastResult = this.Tasks.Run(this.Parent, progress, log, this.Parent.PreviousOutput, this.ChildTasksCanResume());
                    
                    // Float division with counter incremented after use: with 4 rows the updates
                    // after each row are 0, 25, 50 and 75.
                    progress.Update(Convert.ToInt32((counter++ / rowCount) * 100f));

                    // A Break from a child ends the loop and is reported as Success instead of
                    // being counted as an error.
                    if (this.LastResult == Core.Objects.ResultCode.Break)
                    {
                        log.Debug("Stop repeater called explicitly by a sub-task.");
                        this.LastResult = Core.Objects.ResultCode.Success;
                        break;
                    }

                    if (this.LastResult.Success())
                    {
                        this.OutCount++;
                    }
                    else
                    {
                        this.ErrorCount++;

                        // Without BreakOnFailure, the remaining rows still run after an error, and
                        // LastResult keeps the result of the last row run.
                        if (this.BreakOnFailure)
                        {
                            break;
                        }
                    }
                }

                RunTime.ActiveWorkflow.Object = null;

                // With zero rows the loop never runs, so LastResult stays at the Success set by
                // the base select.
                if (this.LastResult == Core.Objects.ResultCode.Unknown)
                {
                    this.LastResult = Core.Objects.ResultCode.Success;
                }
            }
            else
            {
                this.LastResult = Core.Objects.ResultCode.Fail;
            }

            progress.Complete();

            return output;
        }

        private List<Variable> DataRowToVariables(DataRow row)
        {
            // Builds one variable per column, named after the column and holding the row's value,
            // which is DBNull for SQL nulls.
            var vars = new List<Variable>();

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
