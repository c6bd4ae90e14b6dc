/*
 * Stores, deletes and reads log entries, and reads jobs and job items, all through the LogDatabase
 * context given to the constructor and exposed by the base class as Context. Writes and deletes
 * only change Context.LogTable; no method here saves those changes. Each delete first runs its
 * filter into an array and then passes that array to RemoveRange. Each pair of paged reads, page
 * and page count, builds its filter in one private query helper, so a page and its page count
 * always use the same filter. The base helpers PaginateResults and GetPageCount then turn that
 * query into a page or a page count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Log
{
    /// <summary>
    /// Repository for logs (persistent data storage)
    /// </summary>
    public class DatabaseLogRepository : BaseDatabaseRepository<LogDatabase>, Quaberia.Core.Interfaces.ILogRepository
    {
        /// <summary>
        /// Maximum message length
        /// </summary>
        private const int MaxMessageLength = 3800;
        /// <summary>
        /// Initialzies a new instance of <see cref="DatabaseLogRepository"/>
        /// </summary>
        /// <param name="context">The database context</param>
        public DatabaseLogRepository(LogDatabase context) : base(context)
        {

        }

        #region Log

        /// <summary>
        /// Max message length
        /// </summary>
        public int MaxMessageSize
        {
            get
            {
                // The value is the class constant, so every instance reports 3800.
                return MaxMessageLength;
            }
        }

        /// <summary>
        /// Inserts a log message into the database
        /// </summary>
        /// <param name="workflowId">The id of the workflow</param>
        /// <param name="taskId">The current task id</param>
        /// <param name="jobNumber">The job number</param>
        /// <param name="type">The log message type</param>
        /// <param name="message">The log message</param>
        /// <param name="time">The time that the log message was created</param>
        public void InsertLogMessage(string workflowId, string taskId, int jobNumber, LogTypeEnum type, string message, DateTime time)
        {
            // LogType holds the enum member's name from ToString, not its number, so any filter on
            // type must compare against names. Date comes from the caller's time argument, not
            // from the clock.
            LogEntry log = new LogEntry()
            {
                WorkflowId = workflowId,
                TaskId = taskId,
                JobNumber = jobNumber,
                LogType = type.ToString(),
                Message = message,
                Date = time
            };

            // The entry only joins the context's log table here, so it reaches storage only when
            // the context is saved elsewhere.
            Context.LogTable.Add(log);
        }

        /// <summary>
        /// Deletes a single log
        /// </summary>
        /// <param name="id">The id of the log message</param>
        public void DeleteLog(int id)
        {
            // If no log has this id, the array is empty and RemoveRange is given nothing to
            // remove.
            var db = from log in Context.LogTable
                     where log.Id == id
                     select log;

            // ToArray runs the query first, so RemoveRange receives the matching entries that have
            // already been loaded.
            Context.LogTable.RemoveRange(db.ToArray());
        }

        /// <summary>
        /// Deletes the log(s) for a job item
        /// </summary>
        /// <param name="startDate">The start date for logs to delete</param>
        /// <param name="endDate">The end date for the logs to delete</param>
        public void DeleteLogsForJobItem(DateTime startDate, DateTime endDate)
        {
            // Both bounds are inclusive, and the filter uses only the date, so logs from every job
            // and workflow in the range are removed. For example, start 00:00:00 and end 23:59:59
            // of one day removes that whole day except its last fraction of a second.
            var db = from log in Context.LogTable
                     where log.Date >= startDate && log.Date <= endDate
                     select log;

            Context.LogTable.RemoveRange(db.ToArray());
        }

        /// <summary>
        /// Deletes the log(s) for a job
        /// </summary>
        /// <param name="jobId">The job id</param>
        public void DeleteLogsForJob(int jobId)
        {
            // The job id is compared with each log's JobNumber.
            var db = from log in Context.LogTable
                     where log.JobNumber == jobId
                     select log;

            Context.LogTable.RemoveRange(db.ToArray());
        }

        /// <summary>
        /// Deletes the log(s) for a workflow
        /// </summary>
        /// <param name="workflowId">The workflow id</param>
        public void DeleteLogsForWorkflow(string workflowId)
        {
            // Only logs whose WorkflowId is exactly equal to the argument are removed.
            var db = from log in Context.LogTable
                     where log.WorkflowId == workflowId
                     select log;

            Context.LogTable.RemoveRange(db.ToArray());
        }

        /// <summary>
        /// Lists all of the jobs in the database matching the job numbers provided
        /// </summary>
        /// <param name="jobIds">An array of job numbers to return</param>
        /// <returns>A collection of jobs</returns>
        public IEnumerable<Job> ListJobs(int[] jobIds)
        {
            // The query is deferred, so it runs when enumerated. It returns jobs whose Id is in
            // the array, oldest start date first, and an empty array yields no jobs.
            return from job in Context.JobTable where jobIds.Contains(job.Id) orderby job.StartDate select job;
        }

        /// <summary>
        /// List job items for an array of job numbers
        /// </summary>
        /// <param name="jobNumbers">An array of job numbers whose job items to return</param>
        /// <returns>A collection of job items</returns>
        public IEnumerable<JobItem> ListJobItems(int[] jobNumbers)
        {
            // This matches on JobNumber, not Id, and orders by start date. An empty array yields
            // no items.
            return from jobItem in Context.JobItemTable where jobNumbers.Contains(jobItem.JobNumber) orderby jobItem.StartDate select jobItem;
        }

        /// <summary>
        /// List all of the logs for a job
        /// </summary>
        /// <param name="jobNumber">The job number</param>
        /// <param name="logCount">Limit how many logs are returned</param>
        /// <returns>A collection of logs for a job</returns>
        public IEnumerable<LogEntry> ListLogsForJob(int jobNumber, int logCount = -1)
        {
            // This sorts by Id ascending, so when a limit is set the entries with the lowest ids
            // are kept.
            IEnumerable<LogEntry> logs = (from log in Context.LogTable where log.JobNumber == jobNumber orderby log.Id select log);

            // The default of -1, or any negative value, means no limit, while 0 gives an empty
            // sequence.
            if (logCount >= 0)
            {
                // logs is typed IEnumerable, so this binds to Enumerable.Take, which stops after
                // logCount items during enumeration.
                logs = logs.Take(logCount);
            }

            return logs;
        }

        /// <summary>
        /// List all of the logs for an array of job id
        /// </summary>
        /// <param name="jobNumbers">An array of job ids</param>
        /// <returns>A collection of logs for a job</returns>
        public IEnumerable<LogEntry> ListLogsForJobs(int[] jobNumbers)
        {
            // This sorts by Date, unlike ListLogsForJob, which sorts by Id.
            return from log in Context.LogTable where jobNumbers.Contains(log.JobNumber) orderby log.Date select log;
        }

        /// <summary>
        /// Gets paged log results for a workflow
        /// </summary>
        /// <param name="workflowId">The workflow id</param>
        /// <param name="recordsPerPage">The number of records per page</param>
        /// <param name="pageNo">The page number to return</param>
        /// <param name="date">The date to filter by in dd/MM/yyyy format - null for all dates</param>
        /// <returns>A collection of log entries</returns>
        public IEnumerable<LogEntry> GetLogPageForWorkflow(string workflowId, int recordsPerPage, int pageNo, string date)
        {
            // The helper sorts by Id descending, so page 1 of a workflow holds its newest entries.
            return PaginateResults(GetLogsForWorkflowQuery(workflowId, date), recordsPerPage, pageNo);
        }

        /// <summary>
        /// Gets the number of pages for a specified number of records for a workflow
        /// </summary>
        /// <param name="workflowId">The workflow id</param>
        /// <param name="recordsPerPage">The number of records per page</param>
        /// <param name="date">The date to filter by in dd/MM/yyyy - null for all dates</param>
        /// <returns>Number of pages</returns>
        public int GetLogPagesForWorkflow(string workflowId, int recordsPerPage, string date)
        {
            // This counts over the same filtered query that GetLogPageForWorkflow pages through.
            return GetPageCount(GetLogsForWorkflowQuery(workflowId, date), recordsPerPage);
        }

        /// <summary>
        /// Gets a an <see cref="IQueryable"/> of <see cref="LogEntry"/> records for a workflow
        /// </summary>
        /// <param name="workflowId">The workflow id</param>
        /// <param name="date">The date in dd/MM/yyyy - null for all dates</param>
        /// <returns>A query of log entry records</returns>
        private IQueryable<LogEntry> GetLogsForWorkflowQuery(string workflowId, string date)
        {
            IQueryable<LogEntry> jobLogs;
            // A null or empty date means no date filter.
            if (string.IsNullOrEmpty(date))
            {
                jobLogs = (from log in Context.LogTable where log.WorkflowId == workflowId orderby log.Id descending select log);
            }
            else
            {
                // ParseExact accepts only the two-digit day, two-digit month, four-digit year
                // layout with slashes, and throws FormatException for anything else. The result is
                // midnight at the start of that day.
                DateTime dayStart = DateTime.ParseExact(date, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // The day window is half-open, with start inclusive and next midnight exclusive,
                // so an entry at 23:59:59.999 is included and one at the next midnight is not.
                DateTime dayEnd = dayStart.AddDays(1);
                jobLogs = (from log in Context.LogTable where log.WorkflowId == workflowId && log.Date >= dayStart && log.Date < dayEnd orderby log.Id descending select log);
            }

            return jobLogs;
        }

        /// <summary>
        /// Gets paged log results for a job
        /// </summary>
        /// <param name="jobId">The job id</param>
        /// <param name="recordsPerPage">The number of records per page</param>
        /// <param name="pageNo">The page number to return</param>
        /// <param name="like">The string part to use when querying the result</param>
        /// <returns>A collection of log entries</returns>
        /// <param name="startDate">The start date</param>
        /// <param name="endDate">The seend date</param>
        public IEnumerable<LogEntry> GetLogPageForJob(int jobId, DateTime startDate, DateTime endDate, int recordsPerPage, int pageNo, string like = null)
        {
            // Sorting by Id ascending is applied only here, so job pages run oldest first, the
            // reverse of workflow pages. GetLogPagesForJob passes the query unsorted.
            return PaginateResults(GetLogsForJobQuery(jobId, startDate, endDate, like).OrderBy(l => l.Id), recordsPerPage, pageNo);
        }

        /// <summary>
        /// Gets the number of pages for a specified number of records for a job
        /// </summary>
        /// <param name="jobId">The job id</param>
        /// <param name="startDate">The start date</param>
        /// <param name="endDate">The seend date</param>
        /// <param name="recordsPerPage">The number of records per page</param>
        /// <param name="like">The string part to use when querying the result</param>
        /// <returns>Number of pages</returns>
        public int GetLogPagesForJob(int jobId, DateTime startDate, DateTime endDate, int recordsPerPage, string like = null)
        {
            return GetPageCount(GetLogsForJobQuery(jobId, startDate, endDate, like), recordsPerPage);
        }

        /// <summary>
        /// Gets a an <see cref="IQueryable"/> of <see cref="LogEntry"/> records for a job
        /// </summary>
        /// <param name="jobId">The job id</param>
        /// <param name="like">The string part to use when querying the result</param>
        /// <returns>A query of log entry records</returns>
        private IQueryable<LogEntry> GetLogsForJobQuery(int jobId, DateTime startDate, DateTime endDate, string like)
        {
            IQueryable<LogEntry> jobLogs;

            // A null or empty like means no text filter, and both date bounds are inclusive.
            if (string.IsNullOrEmpty(like))
            {
                jobLogs = (from log in Context.LogTable where log.JobNumber == jobId && log.Date >= startDate && log.Date <= endDate select log);
            }
            else
            {
                // Only entries whose Message contains like as a substring are kept, on top of the
                // same job and date filter.
                jobLogs = from log in Context.LogTable where log.JobNumber == jobId && log.Date >= startDate && log.Date <= endDate && log.Message.Contains(like) select log;
            }

            return jobLogs;
        }

        #endregion
    }
}
