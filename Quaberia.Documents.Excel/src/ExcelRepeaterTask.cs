using System;
using System.Data;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using System.Collections.Generic;

namespace Quaberia.Documents.Excel
{
    /// <summary>
    /// Task provides the ability to loop over each row in an Excel Worksheet and run tasks.
    /// </summary>
    /// <seealso cref="Quaberia.Core.Task" />
    [Serializable]
    [TaskAttribute("Excel Repeater", "Workflow")]
    [HelpLinkAttribute("excel/excel-repeater.html")]
    public class ExcelRepeaterTask : BaseDataTableExcelTask, IRepeater, IContextVariableTask
    {

        /// <summary>
        /// Array of tasks added to run once for each row in the excel worksheet.
        /// </summary>
        /// <value>The tasks.</value>
        [Browsable(false)]
        [XmlArrayItemAttribute("Task", typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelRepeaterTask"/> class.
        /// </summary>
        public ExcelRepeaterTask() : base()
        {
            Name = "Excel Repeater";
            Tasks = new List<Task>();
        }

        /// <summary>
        /// Runs the internal.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="log">The log.</param>
        /// <param name="input">The input.</param>
        /// <returns>QuaberiaObject.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject returnObject = new QuaberiaObject();

            try
            {
                // Reads the whole sheet into DataTable before any child task runs.
                base.RunInternal(progress, log, input);

                if (Success)
                {
                    log.Debug(string.Format("Repeating tasks for '{0}' rows", DataTable.Rows.Count));

                    InCount = DataTable.Rows.Count;
                    float div = InCount;
                    int i = 0;

                    if (div > 0)
                    {
                        foreach (DataRow row in DataTable.Rows)
                        {
                            if (progress.Cancelled)
                            {
                                log.Debug("Task cancelled.");
                                LastResult = ResultCode.Cancelled;
                                break;
                            }
                            // A new list per row, so values from an earlier row never carry over;
                            // variable names are the column names, which are F1, F2 and so on when
                            // IncludeHeaders is off.
                            RunTime.ActiveWorkflow.ContextVariables = new List<Variable>();
                            RowToVariables(RunTime.ActiveWorkflow.ContextVariables, row);
                            RunTime.ActiveWorkflow.Object = row;

                            LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput, ChildTasksCanResume());

                            // StopRepeating from a child ends the loop early and counts as
                            // success.
                            if (LastResult == ResultCode.Break)
                            //this is a non-error state. We called stop repeating explicitly, so swallow the result code, and return a result as if it completed normally.
                            {
                                log.Debug("Stop repeater called explicitly by a sub-task.");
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

                                // Without BreakOnFailure, failed rows are counted in ErrorCount
                                // and the loop goes on.
                                if (BreakOnFailure)
                                {
                                    break;
                                }
                            }

                            progress.Update(Convert.ToInt32(((i++) / div) * 100));
                        }

                        //reset context variables.
                        RunTime.ActiveWorkflow.Object = null;

                        // After the loop LastResult is Success unless the run was cancelled or
                        // broke on a failure; callers should look at ErrorCount.
                        if (LastResult != ResultCode.Cancelled && (LastResult.Success() || !BreakOnFailure))
                        {
                            LastResult = ResultCode.Success;
                        }
                    }
                    else
                    {
                        LastResult = ResultCode.SuccessNoData;
                    }
                }
                else
                {
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return returnObject;
        }

        /// <summary>
        /// Rows to variables.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="row">The row.</param>
        private void RowToVariables(List<Variable> list, DataRow row)
        {
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                // Every value is passed as a string; a DBNull cell becomes an empty string.
                list.Add(new Variable(row.Table.Columns[i].ColumnName, row[i].ToString()));
            }
        }

        /// <summary>
        /// Gets the context variable names. DataRow from DB will have varying columns. 
        /// This task returns no variables, but let the run determine the columns based off the table schema.
        /// </summary>
        /// <returns>IEnumerable&lt;System.String&gt; of variable names available to downstream tasks.</returns>
        public IEnumerable<string> GetContextVariableNames()
        {
            // Returns null, not an empty list, because the names depend on the columns read at run
            // time.
            return null;
        }
    }
}
