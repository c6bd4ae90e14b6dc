/*
 * Runs the child Tasks once for each data row of the CSV input. BaseCsv reads and splits each row
 * and calls RunInternalCsv, which publishes the cells as context variables named by column and the
 * raw array as the workflow object. It then runs Tasks and withdraws both before the next row. A
 * Break result, or a failure with BreakOnFailure set, stops further rows through the shared _break
 * flag.
 */
namespace Quaberia.Documents.Csv
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
	using System.Xml.Serialization;
    using System.ComponentModel;

    using Quaberia.Core;
	using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using static Quaberia.Core.RunTime;
    using Quaberia.Core.Serializers;

    [Serializable]
	[System("Files", "CSV")]
    [Task("CSV Repeater", "Workflow")]
    [HelpLink("csv/csv-repeater.html")]
	public class CsvRepeaterTask : BaseCsv, IRepeater, IContextVariableTask
    {
        #region Implementations of IRepeater

        [Browsable(false)]
        [XmlArrayItem("Task", Type = typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        #endregion

        #region Task Properties

        [Browsable(false)]
        public QuaberiaObject Delimeter { get; set; }

        [Category("CSV Settings")]
        [DisplayName("Input")]
        [Description("The absolute or relative file path on the local computer or network to the CSV file or the actual CSV data you would like to repeat/loop over.")]
		public override QuaberiaObject InputFile
		{
			get { return base.InputFile; }
			set { base.InputFile = value; }
		}

		#endregion

		#region Constructors

		public CsvRepeaterTask()
        {
			Name = "CSV Repeater";
            Tasks = new List<Task>();
        }

		#endregion

		#region Abstract Implementation
		
        protected override void RunInternalCsv(string[] elements)
		{
            // Created on demand so the AddRange below has a list to append to.
            if (ActiveWorkflow.ContextVariables == null)
            {
                ActiveWorkflow.ContextVariables = new List<Variable>();
            }

            List<Variable> tempVars = new List<Variable>();
            // Cells and names pair by position. BaseCsv has already widened _columnNames to this
            // row's width, so a short row only yields its own cells: header A,B,C with row 1,2
            // gives A=1 and B=2.
            for (int vrC = 0; vrC < elements.Length && vrC < _columnNames.Length; vrC++)
            {
                tempVars.Add(new Variable(_columnNames[vrC], elements[vrC]));
            }
            ActiveWorkflow.ContextVariables.AddRange(tempVars.ToArray());
            ActiveWorkflow.Object = elements;
            
            LastResult = Tasks.Run(Parent, _progress, _log, _input, ChildTasksCanResume());
			
            ActiveWorkflow.Object = null;
			// Removes the Variable instances this row added, undoing the AddRange before the next
			// row is published.
			for (int cvRemoveC = 0; cvRemoveC < tempVars.Count; cvRemoveC++)
            {
                ActiveWorkflow.ContextVariables.Remove(tempVars[cvRemoveC]);
            }
            tempVars.Clear();
            tempVars = null;

			// A Break from a sub-task is a normal stop: it is reported as Success, and _break ends
			// the BaseCsv loop and keeps its final status from being rewritten.
			if (LastResult == ResultCode.Break)
			{
				_log.Debug("Stop repeater called explicitly by a sub-task.", LogLevelEnum.Task);
				LastResult = ResultCode.Success;
				_break = true;
			}
			else if (!LastResult.Success() && BreakOnFailure)
			{
                // Without BreakOnFailure the failure stays in LastResult and the next row still
                // runs.
                _break = true;
			}
		}

		#endregion

		#region Implementation of IContextVariableTask

		public IEnumerable<string> GetContextVariableNames()
		{
			// because this task is a classic repeater, we do not know the format of the input data, and therefore cannot predict context variables
            // for workflow validation.
            return null;
		}
		#endregion

        public override void Upgrade(Version serializedVersion)
        {   
            Version upgradesApplicableUpTo = new Version("2.1.7");
            
            if (ShouldUpgrade(serializedVersion, upgradesApplicableUpTo))
            {
                // Files saved up to 2.1.7 stored the delimiter in the obsolete Delimeter property.
                // It is moved into QuaberiaDelimiter and then cleared so it is not serialized
                // again.
                QuaberiaDelimiter = Delimeter;
                Delimeter = null;
            }
        }
	}
}
