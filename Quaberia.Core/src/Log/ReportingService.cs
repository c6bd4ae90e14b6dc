/*
 * Records the run history of a workflow: one job row per run and, inside it, one job item row per
 * task, written through an IReportingRepository that by default is database-backed over a
 * LogDatabase. A run goes BeginReport, then BeginReportItem/EndReportItem pairs in
 * last-in-first-out order (so nested tasks are possible), optionally SetArchive, then EndReport.
 * Write failures during a run are logged to the active workflow's log and not thrown, and a job or
 * item number of -1 makes later writes for it skip. Query helpers swallow errors and return empty
 * defaults, while GetJob and the delete methods let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Log
{
    public class ReportingService : IDisposable
    {
        private IReportingRepository _reportingRepository;
        /// <summary>
        /// Created only by the parameterless constructor; with an injected repository it stays null
        /// and Dispose does nothing.
        /// </summary>
        private LogDatabase _ldb;
        /// <summary>
        /// Holds one entry per task whose report item is open, with the innermost running task on
        /// top, which is what the two properties below read.
        /// </summary>
        private Stack<JobItemInfo> _jobItemStack;

        /// <summary>
        /// Row id of the current job, set by BeginReport; -1 after a failed insert or after
        /// EndReport.
        /// </summary>
        public int CurrentJobNumber { get; private set; }

        public int CurrentJobItemNumber
        {
            get
            {
                // -1 means no task item is open.
                if (_jobItemStack.Count > 0)
                    return _jobItemStack.Peek().JobItemNumber;
                else
                    return -1;
            }
        }

        public string CurrentTaskId
        {
            get
            {
                if (_jobItemStack.Count > 0)
                    return _jobItemStack.Peek().TaskId;
                else
                    return string.Empty;
            }
        }

        public ReportingService()
        {
            _ldb = new LogDatabase();
            _reportingRepository = new DatabaseReportingRepository(_ldb);
            _jobItemStack = new Stack<JobItemInfo>();
        }

        public ReportingService(IReportingRepository reportingRepo)
        {
            _reportingRepository = reportingRepo;
            _jobItemStack = new Stack<JobItemInfo>();
        }

        public void Dispose()
        {
            if (_ldb != null)
            {
                // The underlying connection is closed explicitly before the context is disposed.
                _ldb.Database.Connection.Close();
                _ldb.Dispose();
            }
        }

        public void BeginReport(string workflowId, DateTime startDate)
        {
            try
            {
                // The row starts with a fixed placeholder end date and an Unknown result until
                // EndReport overwrites them; the trigger is Manual in UI mode and Schedule
                // otherwise.
                CurrentJobNumber = _reportingRepository.InsertJob(workflowId, startDate, new DateTime(1980, 1, 1), ResultCode.Unknown, RunTime.UIMode ? JobTriggerEnum.Manual : JobTriggerEnum.Schedule);
            }
            catch (Exception ex)
            {
                // -1 makes EndReport and SetArchive skip their updates for this run.
                CurrentJobNumber = -1;
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning("Failed to create an entry for this job in the workflow history");
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }
        }

        public void EndReport(DateTime endDate, ResultCode result)
        {
            try
            {
                if (CurrentJobNumber >= 0)
                {
                    _reportingRepository.UpdateJob(CurrentJobNumber, endDate, result, null);
                    // Each update is submitted at once, so it commits independently of other
                    // calls.
                    _reportingRepository.SubmitChanges();
                }
            }
            catch (Exception ex)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning("Failed to update the entry for this job in the workflow history");
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }

            // The reset runs even if the update failed, so a new report can begin; any items still
            // open on the stack are dropped.
            CurrentJobNumber = -1;
            _jobItemStack.Clear();
        }

        public void SetArchive(string archivePath)
        {
            try
            {
                if (CurrentJobNumber >= 0)
                {
                    _reportingRepository.UpdateJob(CurrentJobNumber, null, null, archivePath);
                    _reportingRepository.SubmitChanges();
                }
            }
            catch (Exception ex)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning("Failed to set the archive for this job in the workflow history");
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
            }
        }

        public void BeginReportItem(Task task)
        {
            try
            {
                // Counts start at zero and the result at Unknown, with the same placeholder end
                // date, until EndReportItem fills them in.
                int jobItemId = _reportingRepository.InsertJobItem(CurrentJobNumber, task.Id, task.Name, task.GetType().FullName, task.LastBegan, new DateTime(1980, 1, 1), ResultCode.Unknown.ToString(), 0, 0, 0);
                JobItemInfo jobItem = new JobItemInfo
                {
                    JobItemNumber = jobItemId,
                    TaskId = task.Id
                };

                // A failed insert pushes an entry with -1 in the catch below, so the matching
                // EndReportItem always pops this task's own entry.
                _jobItemStack.Push(jobItem);
            }
            catch (Exception ex)
            {
                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning("Failed to create an entry for the '" + task.Name + "' task in the workflow report");
                    RunTime.ActiveWorkflow.Log.Error(ex);
                }
                // The -1 number makes EndReportItem skip the database update for this task.
                _jobItemStack.Push(new JobItemInfo { JobItemNumber = -1, TaskId = task.Id });
            }
        }

        public void EndReportItem(Task task)
        {
            // Get the ID of the job item for this task
            JobItemInfo jobItem = _jobItemStack.Pop();

            // On a mismatch the popped entry is still discarded and only a warning is logged. For
            // example, Begin A, Begin B, End A pops B and warns, and End B then pops A and warns
            // again.
            if (task.Id == jobItem.TaskId)
            {
                try
                {
                    // Entries from failed inserts carry -1 and are skipped without a warning.
                    if (jobItem.JobItemNumber >= 0)
                    {
                        _reportingRepository.UpdateJobItem(jobItem.JobItemNumber, task.LastRan, task.LastResult.ToString(), task.InCount, task.OutCount, task.ErrorCount);
                        _reportingRepository.SubmitChanges();
                    }
                }
                catch (Exception ex)
                {
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Warning("Failed to update the entry for the '" + task.Name + "' task in the workflow report");
                        RunTime.ActiveWorkflow.Log.Error(ex);
                    }
                }
            }
            else
            {
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Warning("Failed to update the entry for the '" + task.Name + "' task in the workflow report: Expected the entry for the task with ID " + jobItem.TaskId + " to be updated first");
            }
        }

        public List<Job> GetJobPageForWorkflow(string workflowId, int pageNo, int pageSize)
        {
            var result = new List<Job>();
            try
            {
                result = _reportingRepository.GetJobPageForWorkflow(workflowId, pageNo, pageSize).ToList();
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, and an empty list is returned.
                System.Console.WriteLine(ex.StackTrace);
            }
            return result;
        }

        public int GetJobPagesForWorkflow(string workflowId, int pageSize)
        {
            // Stays 0 when the repository call fails.
            var result = 0;
            try
            {
                result = _reportingRepository.GetJobPagesForWorkflow(workflowId, pageSize);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            return result;
        }

        public int GetJobCountForWorkflow(string workflowId)
        {
            var result = 0;
            try
            {
                result = _reportingRepository.GetJobCountForWorkflow(workflowId);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            return result;
        }

        public Job GetLastFailedJobForWorkflow(string workflowId)
        {
            // Stays null when the call fails.
            Job result = null;
            try
            {
                result = _reportingRepository.GetLastFailedJobForWorkflow(workflowId);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            return result;
        }

        public List<JobItem> GetJobItemsForJob(int jobNumber)
        {
            var result = new List<JobItem>();
            try
            {
                result = _reportingRepository.GetJobItemsForJob(jobNumber).ToList();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
            return result;
        }

        public Job GetJob(int jobNumber)
        {
            // No try/catch here: repository exceptions reach the caller.
            return _reportingRepository.GetJob(jobNumber);
        }

        public void DeleteJob(int jobNumber)
        {
            // Each delete is submitted at once.
            _reportingRepository.DeleteJob(jobNumber);
            _reportingRepository.SubmitChanges();
        }

        public void DeleteJobItem(int jobItemId)
        {
            _reportingRepository.DeleteJobItem(jobItemId);
            _reportingRepository.SubmitChanges();
        }

        public void DeleteJobsForWorkflow(string workflowId)
        {
            _reportingRepository.DeleteJobsForWorkflow(workflowId);
            _reportingRepository.SubmitChanges();
        }

        /// <summary>
        /// Pairs a job item row id with its task id so that EndReportItem can check that items end
        /// in the order they began.
        /// </summary>
        private class JobItemInfo
        {
            public int JobItemNumber { get; set; }
            public string TaskId { get; set; }
        }
    }
}
