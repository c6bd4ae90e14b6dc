/*
 * Steps through a workflow's tasks one at a time, with the position held in a single static
 * pointer. Start resets the pointer and the carried output, and StepSelected jumps to a given
 * index. Each Step runs the task at the pointer if it is enabled, passing it the previous output,
 * then advances and returns the new position.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core
{
	public static class Debugger
	{
		/// <summary>
		/// Index of the next task. It is static, so all callers share one position.
		/// </summary>
		private static int _pointer;

		public static int Start(Workflow workflow, IProgress progress, ILog log)
		{
			_pointer = 0;
			workflow.PreviousOutput = null;
			return Step(workflow, progress, log);
		}

		public static int StepSelected(Workflow workflow, int pointer, IProgress progress, ILog log)
		{
			_pointer = pointer;
			return Step(workflow, progress, log);
		}

		public static int Step(Workflow workflow, IProgress progress, ILog log)
		{
			if (_pointer == 0)
				log.Debug("Starting debugger", LogLevelEnum.Application);

			if (_pointer < workflow.Tasks.Count)
			{
				// Disabled tasks are still counted, and PreviousOutput stays as it was.
				if(workflow.Tasks[_pointer].Enabled)
				{
					log.Debug($"Running task {_pointer + 1} of {workflow.Tasks.Count}", LogLevelEnum.Application);
					log.Debug($"Task Started: {workflow.Tasks[_pointer].Name}", LogLevelEnum.Application);
					workflow.Log = log;
					RunTime.ActiveWorkflow = workflow;
					workflow.Tasks[_pointer].Parent = workflow;
					
					// Each task receives the output of the task stepped before it, as in a full run.
					workflow.PreviousOutput = workflow.Tasks[_pointer].Run(progress, log, input: workflow.PreviousOutput);
		
					workflow.Tasks[_pointer].LastRan = System.DateTime.Now;
					log.Debug($"Task Finished: {workflow.Tasks[_pointer].Name}", LogLevelEnum.Application);
				}
			}
			else
				log.Debug("End of workflow", LogLevelEnum.Application);

			_pointer++;

			return _pointer;
		}
	}
}
