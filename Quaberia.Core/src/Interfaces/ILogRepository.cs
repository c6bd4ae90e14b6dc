namespace Quaberia.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Quaberia.Core.Database;
    using Quaberia.Core.Objects;

    /// <summary>
    /// Contract for a log repository.
    /// </summary>
    public interface ILogRepository
    {
        /// <summary>
        /// Returns the maximum message size permitted for a log entry.
        /// </summary>
        int MaxMessageSize { get; }

        /// <summary>
        /// Inserts a new log message into the log table.
        /// </summary>
        /// <param name="workflowId">The global and unique workflow id.</param>
        /// <param name="taskId">The global and unique task id.</param>
        /// <param name="jobNumber">The id of the current job.</param>
        /// <param name="type">The type of log message.</param>
        /// <param name="message">The message to be logged.</param>
        /// <param name="time">The date time of the log message.</param>
        void InsertLogMessage(
            string workflowId,
            string taskId,
            int jobNumber,
            LogTypeEnum type,
            string message,
            DateTime time);

        /// <summary>
        /// Deletes a log message from the log table.
        /// </summary>
        /// <param name="id">The id of the log message.</param>
        void DeleteLog(int id);

        /// <summary>
        /// Deletes the log entries recorded between the two dates.
        /// </summary>
        void DeleteLogsForJobItem(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Deletes the log messages associated with the specified job.
        /// </summary>
        /// <param name="jobId">The id of the job.</param>
        void DeleteLogsForJob(int jobId);

        /// <summary>
        /// Deletes the log messages associated with the specified workflow.
        /// </summary>
        /// <param name="workflowId">The id of the workflow to delete the logs from.</param>
        void DeleteLogsForWorkflow(string workflowId);

        /// <summary>
        /// Returns list of jobs for a list of job ids
        /// </summary>
        /// <param name="jobIds">The list of ids</param>
        /// <returns>A list of jobs</returns>
        IEnumerable<Job> ListJobs(int[] jobIds);

        /// <summary>
        /// Returns list of job items for a list of job ids
        /// </summary>
        /// <param name="jobNumbers">The list of ids</param>
        /// <returns>A list of jobs</returns>
        IEnumerable<JobItem> ListJobItems(int[] jobNumbers);

        /// <summary>
        /// Lists the current log messages associated with a given job's id in order from newest to oldest.
        /// </summary>
        /// <param name="jobNumber">The id of the job that the log message belongs to.</param>
        ///<param name="logCount">Specifies the number of log entries displayed.</param>
        /// <returns>A list of log messages.</returns>
        IEnumerable<LogEntry> ListLogsForJob(int jobNumber, int logCount = -1);
        /// <summary>
        /// Returns the log entries for several jobs.
        /// </summary>
        IEnumerable<LogEntry> ListLogsForJobs(int[] jobNumbers);

        /// <summary>
        /// Lists the current log messages associated with a given workflow's id in order from newest to oldest.
        /// </summary>
        /// <param name="workflowId">The id of the workflow that the log message belongs to.</param>
        /// <param name="recordsPerPage"></param>
        /// <param name="pageNo"></param>
        /// <param name="date"></param>
        /// <returns>A list of log messages.</returns>
        IEnumerable<LogEntry> GetLogPageForWorkflow(string workflowId, int recordsPerPage, int pageNo, string date);

        /// <summary>
        /// Number of pages of workflow log entries for the page size and date filter; use it to
        /// bound pageNo in GetLogPageForWorkflow.
        /// </summary>
        int GetLogPagesForWorkflow(string workflowId, int recordsPerPage, string date);

        /// <summary>
        /// One page of a job's log entries inside the date range, optionally narrowed by the like
        /// filter.
        /// </summary>
        IEnumerable<LogEntry> GetLogPageForJob(int jobId, DateTime startDate, DateTime endDate, int recordsPerPage, int pageNo, string like = null);

        /// <summary>
        /// Page count that matches GetLogPageForJob when given the same filters.
        /// </summary>
        int GetLogPagesForJob(int jobId, DateTime startDate, DateTime endDate, int recordsPerPage, string like = null);

        /// <summary>
        /// Writes queued inserts and deletes.
        /// </summary>
        void SubmitChanges();
    }
}
