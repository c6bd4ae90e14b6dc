using System;
using System.Data;
using System.Data.OleDb;
using System.Security;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;

namespace Quaberia.Documents.Excel
{
    /// <summary>
    /// Task provides the ability to loop over each Worksheet and run tasks.
    /// </summary>
    /// <seealso cref="Quaberia.Core.Task" />
    [Serializable]
    [TaskAttribute("Excel Worksheet Repeater", "Workflow")]
    public class ExcelWorksheetRepeater : BaseExcelTask, IRepeater, IContextVariableTask
    {   
        /// <summary>
        /// Array of tasks added to run once on each Worksheet in the excel document.
        /// </summary>
        /// <value>The tasks.</value>
        [Browsable(false)]
        [XmlArrayItemAttribute("Task", typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelWorksheetRepeater"/> class.
        /// </summary>
        public ExcelWorksheetRepeater()
            : base()
        {
            Name = "Excel Worksheet Repeater";
            Tasks = new List<Task>();
        }

        /// <summary>
        /// Run this task.
        /// </summary>
        /// <param name="progress">The progress object which receives task progress updates.</param>
        /// <param name="log">The log object to write log information to.</param>
        /// <param name="input">A <see cref="QuaberiaObject"/> compatible object from the previous
        /// task or from a call to run given this task as its object.</param>
        /// <returns>A <see cref="QuaberiaObject"/> with additional information from the running of this task.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject returnObject = new QuaberiaObject();
            OleDbConnection conn = null;

            try
            {
                conn = GetConnection(log, input);

                // The "Tables" schema lists worksheets and also named ranges, so the loop filters
                // them.
                var schemaTable = conn.GetSchema("Tables");

                InCount = schemaTable.Rows.Count;
                float div = InCount;
                int i = 0;

                // A workbook with no tables gives NoData and runs no child tasks.
                if (div > 0)
                {
                    foreach (DataRow row in schemaTable.Rows)
                    {
                        if (progress.Cancelled)
                        {
                            log.Debug("Task cancelled.");
                            LastResult = ResultCode.Cancelled;
                            break;
                        }

                        string tableName = row["TABLE_NAME"].ToString();
                        // Only worksheet entries are processed: names ending in '$' or quoted
                        // names; other entries are skipped but still advance progress.
                        if (tableName.EndsWith("$") || (tableName.StartsWith("'") && tableName.EndsWith("'")))
                        {
                            // Each worksheet replaces the context variables with a single
                            // TableName, in the driver form such as "Sheet1$".
                            RunTime.ActiveWorkflow.ContextVariables = new List<Variable> { new Variable("TableName", tableName) };
                            RunTime.ActiveWorkflow.Object = row;

                            // Child tasks see the schema row as the workflow object and receive
                            // the parent's previous output, not this task's input.
                            LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput, ChildTasksCanResume());

                            // StopRepeating from a child ends the loop and is reported as Success.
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

                                // Without BreakOnFailure a failed sheet is counted and the loop
                                // goes on, and LastResult keeps the last sheet's result.
                                if (BreakOnFailure)
                                {
                                    break;
                                }
                            }
                        }

                        progress.Update(Convert.ToInt32(((i++) / div) * 100));
                    }
                }
                else
                {
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                conn = null;
            }

            progress.Complete();
            
            return returnObject;
        }

        /// <summary>
        /// Gets the context variable names. Each worksheet is exposed through the TableName variable.
        /// </summary>
        /// <returns>IEnumerable&lt;System.String&gt; of variable names available to downstream tasks.</returns>
        public IEnumerable<string> GetContextVariableNames()
        {
            // Fixed because the worksheet loop always publishes exactly this one variable.
            return new List<string>() { "TableName" };
        }
    }
}
