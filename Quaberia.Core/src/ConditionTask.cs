/*
 * Runs a list of child tasks only when the protected ConditionMet flag matches the Equal setting,
 * and otherwise raises the active workflow's else flag. ConditionMet starts false, so the branch
 * taken depends on what derived code stores there before RunInternal reads it. On the matching
 * branch, RunTrue adds the derived class's context variables to the active workflow, runs the
 * children, and then removes those same variables.
 */
namespace Quaberia.Core
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Xml.Serialization;

	using Core;
	using Core.Extensions;
	using Core.Interfaces;
	using Core.Objects;
	using Core.Serializers;

	[Serializable]
	public abstract class ConditionTask : Task, IRepeater
	{
		#region Constructors

		/// <summary>
		/// These defaults make a new task run its children only when ConditionMet is true, and it
		/// starts with no children.
		/// </summary>
		public ConditionTask()
		{
			Equal = true;
			Tasks = new List<Task>();
			ConditionMet = false;
		}

		#endregion

		#region Properties

		[Category("Conditions")]
		[DisplayName("Equal To")]
		[Description("If the outcome of this conditional test is equal to this value, then the sub tasks will be executed.")]
		public bool Equal { get; set; }

		/// <summary>
		/// Kept so that RunTrue can pass the same progress reporter on to the child tasks.
		/// </summary>
		[XmlIgnore]
		private IProgress _progress;
		
		[XmlIgnore]
		protected bool ConditionMet;
		
		[XmlIgnore]
		protected int VariableCount;

		[Browsable(false)]
		[XmlArrayItem("Task", Type = typeof(TaskSerializer))]
		public List<Task> Tasks { get; set; }

		#endregion

		#region Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			_log = log;
			_progress = progress;
			QuaberiaObject output = new QuaberiaObject();

			try
			{
				progress.Update(0);

				// Reset before the test, so the flag reflects only this run's outcome.
				RunTime.ActiveWorkflow.ElseFlag = false;

				// The children run when ConditionMet equals Equal. For example, Equal false with
				// ConditionMet false runs them.
				if (ConditionMet && Equal || !ConditionMet && !Equal)
					RunTrue(input);
				else
				{
					RunTime.ActiveWorkflow.ElseFlag = true;
					// A condition that does not match counts as success, with only the else flag
					// set.
					LastResult = ResultCode.Success;
				}

				progress.Complete();
			}
			catch (Exception ex)
			{
				LastResult = ResultCode.Fail;
				log.Error(ex);
			}

			// Always a new empty object, because the children's output is not passed back.
			return output;
		}

		private void RunTrue(QuaberiaObject input)
		{
			AddContextVariables(input);
			
			// The children get a new empty input, not this task's input.
			LastResult = Tasks.Run(RunTime.ActiveWorkflow, _progress, _log, new QuaberiaObject(), ChildTasksCanResume());
			
			RemoveContextVariables();
		}

		private List<Variable> ContextVariables;
		
		/// <summary>
		/// By default no variables are added. Overrides build them from the input.
		/// </summary>
		protected virtual List<Variable> GetContextVariables(QuaberiaObject input)
		{
			return new List<Variable>();
		}
		
		protected void AddContextVariables(QuaberiaObject input)
		{
			ContextVariables = GetContextVariables(input);
			RunTime.ActiveWorkflow.ContextVariables.AddRange(ContextVariables);
		}
		
		protected void RemoveContextVariables()
		{
			foreach (var ContextVariable in ContextVariables)
			{
				RunTime.ActiveWorkflow.ContextVariables.Remove(ContextVariable);
			}
			
			// Nulling the list means each remove must follow its own add. A second remove would
			// hit a null list.
			ContextVariables.Clear();
			ContextVariables = null;
		}

		#endregion
	}
}
