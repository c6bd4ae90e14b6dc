namespace Quaberia.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Quaberia.Core.Database;
    using Quaberia.Core.Objects;

    /// <summary>
    /// Stores job and job item history for workflow runs.
    /// </summary>
    public interface IReportingRepository
    {
        /// <summary>
        /// Returns the new job number, which is then used for the job's items and for UpdateJob.
        /// </summary>
        int InsertJob(string workflowId, DateTime startDate, DateTime endDate, ResultCode result, JobTriggerEnum trigger);

        /// <summary>
        /// Null arguments are passed for values that are not being changed.
        /// </summary>
        void UpdateJob(int jobNo, DateTime? endDate, ResultCode? result, string archivePath);

        /// <summary>
        /// Returns the new job item number, used later by UpdateJobItem.
        /// </summary>
        int InsertJobItem(
            int jobNumber,
            string taskId,
            string taskName,
            string taskType,
            DateTime startDate,
            DateTime endDate,
            string result,
            int inCount,
            int outCount,
            int errorCount);

        /// <summary>
        /// Null arguments are passed for values that are not being changed.
        /// </summary>
        void UpdateJobItem(int jobItemNumber, DateTime? endDate, string result, int? inCount, int? outCount, int? errorCount);

        /// <summary>
        /// Returns one page of a workflow's jobs.
        /// </summary>
        IEnumerable<Job> GetJobPageForWorkflow(
            string workflowId,
            int pageNo,
            int pageSize);

        /// <summary>
        /// Page count for the same page size as GetJobPageForWorkflow.
        /// </summary>
        int GetJobPagesForWorkflow(string workflowId, int pageSize);

        /// <summary>
        /// Total number of jobs recorded for the workflow.
        /// </summary>
        int GetJobCountForWorkflow(string workflowId);

        /// <summary>
        /// Most recent failed job for the workflow.
        /// </summary>
        Job GetLastFailedJobForWorkflow(string workflowId);

        /// <summary>
        /// Returns the job items for a specified job
        /// </summary>
        /// <param name="jobNumber">The job to return the job items for</param>
        /// <returns>The collection of job items</returns>
        IEnumerable<JobItem> GetJobItemsForJob(int jobNumber);

        /// <summary>
        /// Returns job for job number
        /// </summary>
        /// <param name="jobNumber">The job number </param>
        /// <returns>The job</returns>
        Job GetJob(int jobNumber);

        /// <summary>
        /// Returns all jobs recorded for the workflow.
        /// </summary>
        IEnumerable<Job> GetJobsForWorkflow(string workflowId);

        /// <summary>
        /// Returns the workflow execution history
        /// </summary>
        /// <param name="workflowId">The worklfow to return the history for</param>
        /// <param name="dateTo">The maximum date to search to</param>
        /// <returns></returns>
        IEnumerable<Job> GetJobsForWorkflow(string workflowId, DateTime dateTo);

        /// <summary>
        /// Deletes the job with the specified job number
        /// </summary>
        /// <param name="jobNumber">The job number</param>
        void DeleteJob(int jobNumber);

        /// <summary>
        /// Deletes the jobs associated with the specified workflow
        /// </summary>
        /// <param name="workflowId">The workflow to delete the jobs for</param>
        void DeleteJobsForWorkflow(string workflowId);

        /// <summary>
        /// Deletes the specified job items for the workflows job
        /// </summary>
        /// <param name="id">The job item to delete</param>
        void DeleteJobItem(int id);

        /// <summary>
        /// Deletes the job items associated with the specified job
        /// </summary>
        /// <param name="jobId">The job to delete the job items for</param>
        void DeleteJobItemsForJob(int jobId);

        /// <summary>
        /// Writes queued changes.
        /// </summary>
        void SubmitChanges();
    }
}
