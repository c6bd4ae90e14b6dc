using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Core.Extensions
{
    /// <summary>
    ///     Helper classes for the task collections
    /// </summary>
    public static class TaskCollectionExtensions
    {
        /// <summary>
        ///     Runs each task in the list
        /// </summary>
        /// <param name="tasks">The tasks to run</param>
        /// <param name="workflow">The workflow associated with the tasks</param>
        /// <param name="progress">The progress controller</param>
        /// <param name="log">The log controller</param>
        /// <param name="input">The previous result from a task</param>
        /// <param name="parentTaskConfigurationAllowsResume">Whether a parent task allows a child task to resume from failure.  Is null if no parent task is being iterated over</param>
        public static ResultCode Run(this List<Task> tasks, Workflow workflow, IProgress progress, ILog log, QuaberiaObject input, bool? parentTaskConfigurationAllowsResume = null)
        {
            // Overwritten by each run task's result, so an empty or all-disabled list returns
            // Success.
            ResultCode result = ResultCode.Success;
            // Seeds the chain: the first enabled task receives this input, and each later task
            // receives the output of the one before it.
            workflow.PreviousOutput = input;
            Task task = null;
            int startTaskIdx = 0;
            // Either the workflow's last result or its Resume flag triggers a search for the task
            // to resume from; otherwise the run starts at index zero.
            if (workflow.LastResult == ResultCode.Resume || workflow.Resume)
            {
                // Stops at the first task that is enabled and marked to resume and still allows
                // resuming. Marked tasks that are disabled or no longer resumable are unmarked,
                // and the search goes on to the next task.
                for (int i = 0; i < tasks.Count; i++)
                {
                    task = tasks[i];
                    if (task.LastResult == ResultCode.Resume || task.Resume == true)
                    {
                        if (!task.Enabled)
                        {
                            log.Info($"The task '{task.Name}', to resume the workflow from is no longer enabled. The workflow will be ran in it's entirety");
                            if (task.LastResult == ResultCode.Resume)
                            {
                                // Only a Resume result is cleared here. Any other last result on
                                // the task is left unchanged.
                                task.LastResult = ResultCode.Unknown;
                            }
                            task.Resume = false;
                            // Child flags are cleared too so a nested repeater does not try to
                            // resume inside a task that will now run from its start.
                            ResetResumeFlagOnTasksAndSubTasks(task.ChildTasks());
                            ResetChildTaskLastResult(task.ChildTasks(), ResultCode.Resume, ResultCode.Unknown);
                        }
                        else if (!task.CanResume)
                        {
                            log.Info($"The task '{task.Name}', to resume the workflow from is no longer set to resume from failure. The workflow will be ran in it's entirety");
                            if (task.LastResult == ResultCode.Resume)
                            {
                                task.LastResult = ResultCode.Unknown;
                            }
                            task.Resume = false;
                            ResetResumeFlagOnTasksAndSubTasks(task.ChildTasks());
                            ResetChildTaskLastResult(task.ChildTasks(), ResultCode.Resume, ResultCode.Unknown);
                        }
                        else
                        {
                            // Tasks before this index are skipped entirely for this run, including
                            // their status and report items.
                            log.Info(string.Format("Resuming task '{0}'", task.Name));
                            startTaskIdx = i;
                            break;
                        }
                    }
                }
            }            
            // Every task and nested child is marked Pending, including ones before the resume
            // point that will not run.
            SetStatuses(tasks, TaskStatusEnum.Pending);
            for (int i = startTaskIdx; i < tasks.Count; i++)
            {
                task = tasks[i];
                if (task.Enabled)
                {
                    task.LastBegan = DateTime.Now;
                    task.Parent = workflow;
                    workflow?.Reporting?.BeginReportItem(task);
                    log.Info("Running: " + task.Name);
                    try
                    {
                        // The parent's resume permission is passed down unchanged, and the output
                        // becomes the input of the next task.
                        workflow.PreviousOutput = task.Run(progress, log, workflow.PreviousOutput, parentTaskConfigurationAllowsResume);
                        // The workflow's last result tracks the most recent task so a failure
                        // leaves Resume visible for the next run.
                        result = workflow.LastResult = task.LastResult;
                        if (progress.Cancelled)
                        {
                            // Cancellation overrides whatever result the task produced and stops
                            // the loop before any on-failure handling.
                            result = workflow.LastResult = task.LastResult = ResultCode.Cancelled;
                            break;
                        }
                        // A Break result stops the remaining tasks but returns the task's own
                        // result, not Cancelled.
                        if (task.LastResult == ResultCode.Break)
                        {
                            break;
                        }
                        // The on-failure task receives the failed task's output. Its own result is
                        // not read; the failed task's result is returned instead.
                        if (!task.Success && task.OnFailure != null)
                        {
                            log.Error(string.Format("Run task on failure was triggered at task {0}", task.Name));
                            task.OnFailure.Parent = workflow;
                            task.OnFailure.LastBegan = DateTime.Now;
                            workflow?.Reporting?.BeginReportItem(task.OnFailure);
                            task.OnFailure.Run(progress, log, workflow.PreviousOutput, null);
                            task.OnFailure.LastRan = DateTime.Now;
                            workflow?.Reporting?.EndReportItem(task.OnFailure);
                            result = task.LastResult;
                        }
                        // This is checked after the on-failure task, so the failure handler still
                        // runs before the loop stops.
                        if (!task.Success && task.BreakOnFailure)
                        {
                            log.Error(string.Format("Task break on failure was triggered at task {0}", task.Name));
                            result = task.LastResult;
                            break;
                        }
                        // A failure that neither breaks nor is handled by BreakOnFailure does not
                        // fail the list, and the loop continues. An on-failure result set just
                        // above is also overwritten here.
                        if (!task.Success)
                        {
                            result = ResultCode.Success;
                        }
                    }
                    finally
                    {
                        // Nested finally blocks ensure LastRan, the resume reset and EndReportItem
                        // happen even if logging throws or the task throws.
                        try
                        {                            
                            log.Info("Completed: " + task.Name);
                        }
                        finally
                        {
                            task.LastRan = DateTime.Now;
                            if (task.Success)
                            {
                                // One successful task clears both flags, so the resume point
                                // applies only to the first run after a failure.
                                task.Resume = workflow.Resume = false;                                
                            }
                            workflow?.Reporting?.EndReportItem(task);
                        }
                    }
                }
            }
            workflow.LastOutput = workflow.PreviousOutput;
            // Output is cleared so a later run does not inherit this list's last output.
            workflow.PreviousOutput = new QuaberiaObject();            
            return result;
        }

        /// <summary>
        ///     Provides a recursive count of how many tasks are in this list
        /// </summary>
        /// <param name="tasks">The tasks whose tasks to count</param>
        /// <returns>The number of tasks in the collection including child tasks</returns>
        public static int CountTasks(this List<Task> tasks)
        {
            int count = 0;
            foreach (var task in tasks)
            {
                if (task == null)
                {
                    continue;
                }
                if (task is IRepeater)
                {
                    // A ContainerTask is compared by type name, not by type. It only groups tasks
                    // and is not counted, but its children are.
                    if (task.GetType().Name != "ContainerTask")
                    {
                        count++;
                    }
                    IRepeater repeater = (IRepeater)task;
                    if (repeater.Tasks != null)
                    {
                        count += CountTasks(repeater.Tasks);
                    }
                }
                else
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        ///     Perform pre-validation on tasks that allow the manipulation of the GUI
        /// </summary>
        /// <param name="tasks">A collection of tasks to validate</param>
        public static void PreValidate(this List<Task> tasks)
        {
            string message;
            foreach (var task in tasks)
            {
                if (task == null)
                {
                    continue;
                }
                // The validation message is discarded. This call is made only for its effects,
                // with false as its first argument.
                task.Validate(false, out message);
                if (task is IRepeater && ((IRepeater)task).Tasks != null)
                {
                    ((IRepeater)task).Tasks.PreValidate();
                }
            }
        }

        /// <summary>
        ///     Validates that each task's configuration screens.  Assumes validation on configuration screens have already been performed.
        /// </summary>
        /// <param name="tasks">A collection of tasks to validate</param>
        public static bool IsValid(this List<Task> tasks)
        {
            foreach (var task in tasks)
            {
                // Disabled tasks are skipped along with all their children, so invalid children
                // under a disabled repeater do not fail the list.
                if (task == null || task.Enabled == false)
                {
                    continue;
                }
                else if (task.LastValidationResult == false)
                {
                    return false;
                }

                if (task is IRepeater)
                {
                    IRepeater repeater = (IRepeater)task;
                    if (repeater.Tasks != null && !IsValid(repeater.Tasks))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///     Recursively resets runtime values on tasks
        /// </summary>
        /// <param name="tasks">A collection of tasks</param>
        /// <param name="oldLastResult">The last result to be overwritten</param>
        /// <param name="newLastResult">The last result to write in its place</param>
        public static void ResetChildTaskLastResult(this List<Task> tasks, ResultCode oldLastResult, ResultCode newLastResult)
        {
            if (tasks != null)
            {
                foreach (Task task in tasks)
                {
                    // Only tasks whose result equals the old value change. Recursion into children
                    // happens regardless of the parent's result.
                    if (task.LastResult == oldLastResult)
                    {
                        task.LastResult = newLastResult;
                    }

                    ResetChildTaskLastResult(task.ChildTasks(), oldLastResult, newLastResult);
                }
            }
        }

        /// <summary>
        ///     Recursively resets the resume flag on tasks
        /// </summary>
        /// <param name="tasks">A collection of tasks</param>
        public static void ResetResumeFlagOnTasksAndSubTasks(this List<Task> tasks)
        {
            if (tasks != null)
            {
                foreach (Task task in tasks)
                {
                    task.Resume = false;

                    ResetResumeFlagOnTasksAndSubTasks(task.ChildTasks());
                }
            }
        }

        /// <summary>
        ///     Get's the tasks collection from the current task if it is a collection, else returns null
        /// </summary>
        /// <param name="task">A task</param>
        /// <returns>A list of this task's child tasks</returns>
        public static List<Task> ChildTasks(this Task task)
        {
            List<Task> children = null;
            if (task is IRepeater)
            {
                // Can still return null when the repeater's Tasks list is null.
                children = ((IRepeater)task).Tasks;
            }
            return children;
        }

        /// <summary>
        /// Recursively finds the parent task of a given task
        /// </summary>
        /// <param name="tasks">A list of tasks to search</param>
        /// <param name="task">The task whose parent to find</param>
        /// <returns>The parent task of the given task</returns>
        public static Task GetParentTask(this List<Task> tasks, Task task)
        {
            return GetParentTask(tasks, task, null);
        }

        /// <summary>
        /// Recursively find the parent of the task
        /// </summary>
        /// <param name="tasks">A list of tasks to search</param>
        /// <param name="task">The task whose parent to find</param>
        /// <param name="parent">The parent task</param>
        private static Task GetParentTask(this List<Task> tasks, Task task, Task parent)
        {
            // A task found directly in the top-level list yields null, the same as a task not
            // found at all.
            if (tasks.Contains(task))
            {
                return parent;
            }

            // Depth-first: the first repeater whose subtree contains the task wins.
            foreach (Task childTask in tasks.Where<Task>((t) => (t is IRepeater)))
            {
                Task matchingParent = childTask.ChildTasks()?.GetParentTask(task, childTask);
                if (matchingParent != null)
                {
                    return matchingParent;
                }
            }

            return null;
        }

        /// <summary>
        ///     Recursively sets a parent for a collection of tasks
        /// </summary>
        /// <param name="tasks">A collection of tasks</param>
        /// <param name="parent">The parent of the above tasks</param>
        public static void SetParent(this List<Task> tasks, Workflow parent)
        {
            foreach (Task task in tasks)
            {
                // All nested tasks get the workflow as their parent, not their containing
                // repeater.
                task.Parent = parent;

                List<Task> children = task.ChildTasks();
                if (children == null)
                {
                    continue;
                }
                SetParent(children, parent);
            }
        }

        /// <summary>
        ///     Performs a deep copy of a list of tasks. A "Setting from another task" link of a copy
        ///     to a task copied in the same call points at that task's copy; a link to any other task
        ///     stays as it is.
        /// </summary>
        /// <param name="tasks">A list of tasks to clone</param>
        /// <returns>A new, cloned copy</returns>
        public static List<Task> Clone(this List<Task> tasks)
        {
            List<Task> newRepeatingTasks = new List<Task>();
            TaskPropertyPointer.Created = new List<TaskPropertyPointer>();
            TaskPropertyPointer.CopyIds = new Dictionary<string, string>();
            try
            {
                // A null list yields an empty list rather than null.
                if (tasks != null)
                {
                    foreach (Task task in tasks)
                    {
                        newRepeatingTasks.Add(task.Clone());
                    }
                }
                foreach (TaskPropertyPointer pointer in TaskPropertyPointer.Created)
                {
                    if (pointer.IsSet && TaskPropertyPointer.CopyIds.TryGetValue(pointer.TaskId, out string copyId))
                    {
                        pointer.TaskId = copyId;
                    }
                }
            }
            finally
            {
                TaskPropertyPointer.Created = null;
                TaskPropertyPointer.CopyIds = null;
            }
            return newRepeatingTasks;
        }

        /// <summary>
        ///     Recursively sets a status for a collection of tasks
        /// </summary>
        /// <param name="tasks">A collection of tasks</param>
        /// <param name="status">The status which to set all the tasks</param>
        public static void SetStatuses(this List<Task> tasks, TaskStatusEnum status)
        {
            foreach (Task task in tasks)
            {
                task.Status = status;

                List<Task> children = task.ChildTasks();
                if (children == null)
                {
                    continue;
                }
                SetStatuses(children, status);
            }
        }        

        /// <summary>
        ///     Finds a task in a collection of tasks by the task id
        /// </summary>
        /// <param name="tasks">The collection of tasks</param>
        /// <param name="taskId">The ID of the task to find</param>
        /// <returns>The task if it was found, null if not</returns>
        public static Task GetTaskById(this List<Task> tasks, string taskId)
        {
            foreach (var task in tasks)
            {
                // Ids are compared with ordinal equality, and the search is depth-first. The first
                // match wins even if a later task has the same id.
                if (task.Id == taskId)
                {
                    return task;
                }
                else if (task is IRepeater)
                {
                    var matchingChildTask = (task as IRepeater).Tasks?.GetTaskById(taskId);
                    if (matchingChildTask != null)
                    {
                        return matchingChildTask;
                    }
                }
            }
            return null;
        }
    }
}
