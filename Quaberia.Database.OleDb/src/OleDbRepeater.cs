using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Quaberia.Database.OleDb
{
    [Serializable]
    [TaskAttribute("OLEDB Repeater", "Workflow")]
    [HelpLink(Consts.HelpLink.OleDbRepeater)]
    public class OleDbRepeater : OleDbDataTableSelect, IRepeater, IContextVariableTask
    {
        #region Properties

        [Browsable(false)]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Task", Type = typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OleDbRepeater class
        /// </summary>
        public OleDbRepeater() : base()
        {
            Name = Consts.Task.OleDbRepeater;
            Tasks = new List<Task>();
        }

        #endregion Constructor

        #region Internal Functions

        /// <summary>
        /// Runs the query through the base class, then runs the child tasks once per row with that
        /// row's columns set as context variables.
        /// </summary>
        protected override QuaberiaObject RunOleDbInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();

            base.RunOleDbInternal(progress, log, input);

            if (Success)
            {
                // InCount is set to the row count. The float copy keeps the progress division from
                // truncating: with 4 rows the updates are 0, 25, 50 and 75, and Complete finishes
                // the bar.
                var itemCount = (float)(InCount = DataTable.Rows.Count);
                var currentItem = 0;

                foreach (DataRow row in DataTable.Rows)
                {
                    if (progress.Cancelled)
                    {
                        log.Debug("Task cancelled.", LogLevelEnum.Task);
                        LastResult = ResultCode.Cancelled;
                        break;
                    }

                    // Context variables and the current row object are replaced on each pass, so
                    // child tasks only ever see the row being processed.
                    RunTime.ActiveWorkflow.ContextVariables = DataRowToVariables(row);
                    RunTime.ActiveWorkflow.Object = row;

                    // Child tasks get the parent's previous output, not this task's output, for
                    // every row.
                    LastResult = Tasks.Run(Parent, progress, log, Parent.PreviousOutput, ChildTasksCanResume());

                    progress.Update(Convert.ToInt32((currentItem++ / itemCount) * 100));

                    // A stop request from a child ends the loop early but counts as success for
                    // this task.
                    if (LastResult == ResultCode.Break)
                    {
                        log.Debug("Stop repeater called explicitly by a sub-task.", LogLevelEnum.Task);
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

                        // Without BreakOnFailure, failed rows are counted and the loop moves on to
                        // the next row.
                        if (BreakOnFailure)
                        {
                            break;
                        }
                    }
                }

                // Cleared so tasks after the repeater do not see the last row as the current
                // object.
                RunTime.ActiveWorkflow.Object = null;

                // the last result from running the iteration may have been informational
                // so we need to check it now to see if we got all the way to the end
                // don't override if it's an Error
                if (LastResult == ResultCode.Unknown)
                {
                    LastResult = ResultCode.Success;
                }
            }
            else
            {
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return output;
        }

        /// <summary>
        /// Converts a data row to a list of variables.  Each Variable has the Name set to the column name and the Value set to the column value
        /// </summary>
        /// <param name="row">The data row to convert</param>
        /// <returns>A list of variables that represent the row</returns>
        private List<Variable> DataRowToVariables(DataRow row)
        {
            var variables = new List<Variable>();

            foreach (DataColumn column in row.Table.Columns)
            {
                // Values are looked up by column name; a DBNull value is passed through unchanged.
                variables.Add(new Variable(column.ColumnName, row[column.ColumnName], false));
            }

            return variables;
        }

        /// <summary>
        /// Gets the context variable names for the current configuration
        /// </summary>
        /// <returns>Null</returns>
        public IEnumerable<string> GetContextVariableNames()
        {
            return null;
        }

        #endregion Internal Functions
    }
}
