/*
 * Writes log messages, tagged with the active workflow, job and task, to a log repository, and
 * offers permission-checked reading, deleting and exporting of those entries. Every Info, Debug,
 * Warning and Error call ends in Log. Log stamps the message once with the time provider's clock,
 * splits it if it exceeds the repository's size limit, inserts each piece while raising
 * MessageLogged, and then saves. Read methods return repository rows as a DataTable named by the
 * public column constants. Export methods write a text file or gather logs, jobs and items in
 * batches.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Authentication.Core;

namespace Quaberia.Core.Log
{
    /// <summary>
    /// The log service is used to write messages to the log repository.
    /// </summary>
    /// <remarks>
    /// If a workflow is running, you can log against the RunId, the current job number, and the currently exection task id.
    /// </remarks>
    public class LogService : ILog, IDisposable
    {
        #region private variables

        private ILogRepository _logRepository;
        /// <summary>
        /// Set only by the parameterless constructor, which owns this context. Dispose closes it,
        /// and it stays null when a repository is injected.
        /// </summary>
        private LogDatabase _ldb;
        private ITimeProvider _timeProvider;
        /// <summary>
        /// Used as both the workflow id and the task id when nothing is running. It is also the id
        /// under which application-level logs are stored and read back.
        /// </summary>
        private const string NoWorkflowId = "-";

        /// <summary>
        /// Raised once per inserted entry, including each piece of a split message, before the
        /// entries are saved.
        /// </summary>
        public event EventHandler<LogEventArgs> MessageLogged;

        #endregion

        #region constructors

        /// <summary>
        /// Builds its own log database context and repository, and reads the debug switch from the
        /// global settings.
        /// </summary>
        public LogService()
        {
            _ldb = new LogDatabase();
            _logRepository = new DatabaseLogRepository(_ldb);
            _timeProvider = new DefaultTimeProvider();
            GlobalDebugLoggingEnabled = Settings.Instance.LogDebugMessages;
        }

        /// <summary>
        /// Uses the supplied repository and clock. No context is owned, so Dispose does nothing for
        /// this instance.
        /// </summary>
        public LogService(ILogRepository logRepo, ITimeProvider timeProvider)
        {
            _logRepository = logRepo;
            _timeProvider = timeProvider;
            GlobalDebugLoggingEnabled = Settings.Instance.LogDebugMessages;
        }

        #endregion

        #region ILog interface
        
        /// <summary>
        /// Closes the connection before disposing the context this instance created.
        /// </summary>
        public void Dispose()
        {
            if (_ldb != null)
            {
                _ldb.Database.Connection.Close();
                _ldb.Dispose();
            }
        }

        public bool GlobalDebugLoggingEnabled { get; set; }

        public bool TaskDebugLoggingEnabled { get; set; }

        public void Info(string value)
        {
            Log(value, LogTypeEnum.Info);
        }

        /// <summary>
        /// Debug output needs the global switch; task-level messages also need
        /// TaskDebugLoggingEnabled.
        /// </summary>
        public void Debug(string value, LogLevelEnum logLevel = LogLevelEnum.Task)
        {
            // For example, an Application-level message is written when the global switch is on,
            // even if TaskDebugLoggingEnabled is false.
            if (GlobalDebugLoggingEnabled == true)
            {
                if ((TaskDebugLoggingEnabled == true) || (logLevel == LogLevelEnum.Application))
                {
                    Log(value, LogTypeEnum.Debug);
                }
            }
        }

        public void Warning(string value)
        {
            Log(value, LogTypeEnum.Warning);
        }

        /// <summary>
        /// The outer exception and its direct inner exception become two separate entries; deeper
        /// inner exceptions are not written.
        /// </summary>
        public void Warning(Exception value)
        {
            Log(GetExceptionString(value), LogTypeEnum.Warning);
            
            if (value.InnerException != null)
            {
                Log(GetExceptionString(value.InnerException), LogTypeEnum.Warning);
            }
        }

        /// <summary>
        /// The caller's text is prefixed to the outer exception's entry only, and the inner one is
        /// logged without it.
        /// </summary>
        public void Warning(string message, Exception value)
        {
            Log($"{message}: {GetExceptionString(value)}", LogTypeEnum.Warning);
            
            if (value.InnerException != null)
            {
                Log(GetExceptionString(value.InnerException), LogTypeEnum.Warning);
            }
        }

        public void Error(string value)
        {
            Log(value, LogTypeEnum.Error);
        }

        public void Error(Exception value)
        {
            Log(GetExceptionString(value), LogTypeEnum.Error);

            if (value.InnerException != null)
            {
                Log(GetExceptionString(value.InnerException), LogTypeEnum.Error);
            }
        }

        public void Error(string message, System.Exception value)
        {
            Log($"{message}: {GetExceptionString(value)}", LogTypeEnum.Error);
            
            if (value.InnerException != null)
            {
                Log(GetExceptionString(value.InnerException), LogTypeEnum.Error);
            }
        }

        #endregion

        #region helper functions

        /// <summary>
        /// Gets the string to log for the supplied exception.
        /// </summary>
        /// <param name="value">The exception to dump within the log message.</param>
        /// <returns>The string.</returns>
        private string GetExceptionString(Exception value)
        {
            // Builds "prefix: message. suffix", then the stack trace on its own line. For prefix
            // P, message "Timeout" and suffix "Retry later", the first line is "P: Timeout. Retry
            // later". A message that already ends in a period gets no second one.
            string message = value.Message ?? string.Empty;
            // Prefix and suffix are read with ToString from the exception's Data under these keys.
            // Missing keys give empty strings, which are then skipped.
            string prefix = value.Data != null && value.Data.Contains("QuaberiaMessagePrefix") ? value.Data["QuaberiaMessagePrefix"].ToString() : string.Empty;
            string suffix = value.Data != null && value.Data.Contains("QuaberiaMessageSuffix") ? value.Data["QuaberiaMessageSuffix"].ToString() : string.Empty;
            string stackTrace = value.StackTrace ?? string.Empty;
            StringBuilder sb = new StringBuilder();

            // Add the prefix if it is set
            if (!string.IsNullOrEmpty(prefix))
            {
                sb.Append(prefix);
                sb.Append(": ");
            }

            // Log the message
            sb.Append(message);

            // Add the suffix if one is set
            if (!string.IsNullOrEmpty(suffix))
            {
                // Checks all text built so far, including any prefix. TrimEnd lets a period
                // followed by spaces still count as a final period.
                if (!sb.ToString().TrimEnd().EndsWith("."))
                {
                    sb.Append(".");
                }

                sb.Append(" ");
                sb.Append(suffix);
            }

            // Add stack trace.
            if (!string.IsNullOrEmpty(stackTrace))
            {
                sb.AppendLine();
                sb.Append(stackTrace);
            }

            return sb.ToString();
        }

        private void Log(string message, LogTypeEnum type)
        {
            // With no active workflow, or one without reporting, the task id stays at NoWorkflowId
            // and the job number at 0.
            string workflowId = NoWorkflowId;
            if (RunTime.ActiveWorkflow != null)
            {
                workflowId = RunTime.ActiveWorkflow.Id;
            }

            string taskId = NoWorkflowId;
            int jobNumber = 0;
            if (RunTime.ActiveWorkflow != null &&
               RunTime.ActiveWorkflow.Reporting != null)
            {
                jobNumber = RunTime.ActiveWorkflow.Reporting.CurrentJobNumber;
                taskId = RunTime.ActiveWorkflow.Reporting.CurrentTaskId;
            }

            // Read once so that every piece of a split message carries the same timestamp.
            DateTime time = _timeProvider.Now();

            // A negative MaxMessageSize means no limit.
            if (message.Length > _logRepository.MaxMessageSize && _logRepository.MaxMessageSize >= 0)
            {
                // Each piece holds chunkSize characters plus a three-character ellipsis, which
                // fills the limit exactly. With a limit of 10 and a 16-character message,
                // chunkSize is 7. The pieces are characters 0-6 plus "...", then 7-13 plus "...",
                // then the last 2 characters without an ellipsis.
                int chunkSize = _logRepository.MaxMessageSize - "...".Length;
                // Need to chunk the message => Create multiple log-entries
                for (int i = 0; i < message.Length; i += chunkSize)
                {
                    string chunkedMessage;
                    if (i + chunkSize > message.Length)
                    {
                        chunkedMessage = message.Substring(i);
                    }
                    else
                    {
                        chunkedMessage = message.Substring(i, chunkSize) + "...";
                    }

                    InsertLogMessage(workflowId, taskId, jobNumber, type, chunkedMessage, time);
                }
            }
            else
            {
                InsertLogMessage(workflowId, taskId, jobNumber, type, message, time);
            }

            try
            {
                // One save covers all pieces. A failed save is handed to ExceptionManager together
                // with the full unsplit message, and is not rethrown from here.
                _logRepository.SubmitChanges();
            }
            catch (Exception e)
            {
                ExceptionManager.Log(e,
                    $"Failed to write the following {type} message to the log database: {message}");
            }
        }

        private void InsertLogMessage(string workflowId, string taskId, int jobNumber, LogTypeEnum type, string message, DateTime time)
        {
            // The repository insert comes first and listeners are told afterwards, so the entry is
            // not yet saved when MessageLogged fires.
            _logRepository.InsertLogMessage(workflowId, taskId, jobNumber, type, message, time);
            MessageLogged?.Invoke(this, new LogEventArgs() { Message = message, Time = time, LogType = type });
        }

        /// <summary>
        /// Each delete needs Manage access on Workflow History and is saved immediately.
        /// </summary>
        public void DeleteLog(int id)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.Manage, "delete logs");

            _logRepository.DeleteLog(id);
            _logRepository.SubmitChanges();
        }

        public void DeleteLogsForJobItem(DateTime startDate, DateTime endDate)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.Manage, "delete logs");

            _logRepository.DeleteLogsForJobItem(startDate, endDate);
            _logRepository.SubmitChanges();
        }

        public void DeleteLogsForJob(int jobId)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.Manage, "delete logs");

            _logRepository.DeleteLogsForJob(jobId);
            _logRepository.SubmitChanges();
        }

        public void DeleteLogsForWorkflow(string workflowId)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.Manage, "delete logs");

            _logRepository.DeleteLogsForWorkflow(workflowId);
            _logRepository.SubmitChanges();
        }

        /// <summary>
        /// Reading needs View access on Workflow History, and the repository's entries come back as
        /// a DataTable.
        /// </summary>
        public DataTable ListLogsForJob(int jobNumber, int logCount = -1)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.View, "view logs");

            return ToDataTable(_logRepository.ListLogsForJob(jobNumber, logCount));
        }

        public DataTable GetLogPageForWorkflow(string workflowId, int recordsPerPage, int pageNo, string date)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.View, "view logs");

            return ToDataTable(_logRepository.GetLogPageForWorkflow(workflowId, recordsPerPage, pageNo, date));
        }

        public DataTable GetLogPageForJob(int jobId, DateTime startDate, DateTime endDate, int recordsPerPage, int pageNo, string like = null)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.View, "view logs");

            return ToDataTable(_logRepository.GetLogPageForJob(jobId, startDate, endDate, recordsPerPage, pageNo, like));
        }

        public int GetLogPagesForJob(int jobId, DateTime startDate, DateTime endDate, int recordsPerPage, string like = null)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.View, "view logs");

            // If the repository fails, the stack trace goes to the console and 0 pages is
            // returned.
            int pageCount = 0;

            try
            {
                pageCount = _logRepository.GetLogPagesForJob(jobId, startDate, endDate, recordsPerPage, like);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }

            return pageCount;
        }

        public DataTable GetLogPageForApplication(int recordsPerPage, int pageNo)
        {
            // Application-level entries are those stored under NoWorkflowId. The View check runs
            // inside GetLogPageForWorkflow.
            return GetLogPageForWorkflow(NoWorkflowId, recordsPerPage, pageNo, null);
        }

        /// <summary>
        /// Falls back to 1 page, not 0, when the repository throws.
        /// </summary>
        public int GetLogPagesForApplication(int recordsPerPage)
        {
            try
            {
                return _logRepository.GetLogPagesForWorkflow(NoWorkflowId, recordsPerPage, null);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                return 1;
            }
        }

        public void ExportLogsForJob(int jobId, string outputFile)
        {
            RunTime.AssertUserAccess("Workflow History", AccessLevel.Manage, "export logs");

            List<LogEntry> logs = _logRepository.ListLogsForJob(jobId).ToList();

            // No file is created when the job has no entries.
            if (logs.Count > 0)
            {
                // Passing false overwrites any existing file, and Encoding.Default is the system's
                // default text encoding.
                using (StreamWriter writer = new StreamWriter(outputFile, false, Encoding.Default))
                {
                    // The header uses the first entry's date. Each later line holds the time to
                    // ten-thousandths of a second, the log type in brackets, then the message.
                    writer.WriteLine("Quaberia Log: {0}", logs[0].Date.ToString("yyyy-MM-dd HH:mm:ss"));
                    writer.WriteLine();

                    foreach (var log in logs)
                    {
                        writer.WriteLine("{0} [{1}]: {2}", log.Date.ToString("HH:mm:ss.ffff"), log.LogType, log.Message);
                    }
                }
            }
        }
        
        /// <summary>
        /// Exports logs for all jobs in jobIds.
        /// </summary>
        /// <param name="jobIds">The ids of the jobs to be exported.</param>
        /// <param name="exportLogs">When true, the logs are exported.</param>
        /// <param name="exportHistory">When true, the job history is exported as well.</param>
        /// <param name="exportTasks">When ture, the job item history is exported as well.</param>
        /// <returns>The success flag, the exported data and an error message if the export fails.</returns>
        public (bool success, IEnumerable<LogEntry> logs, IEnumerable<Job> history, IEnumerable<JobItem> tasks, string errorMessage) ExportLogs(int[] jobIds, bool exportLogs, bool exportHistory, bool exportTasks)
        {
            IEnumerable<LogEntry> logEntries = null;
            IEnumerable<Job> jobs = null;
            IEnumerable<JobItem> jobItems = null;
            string message = "";
            
            List<String> messages = new List<string>();
            var amount = jobIds.Length;
            // Job ids are sent 50 at a time, so 120 ids become queries for 50, 50 and 20 ids. Each
            // batch's results are appended with Concat.
            var bins = 50; //Set to avoid overloading the SQL Where In query condition when over 2100.

            for (var i = 0; i < amount; i = i + bins)
            {
                //Limit the number of selected jobIds to a maximum of bins per query
                var qJobIds = jobIds.Skip(i).Take(bins).ToArray();
                
                if (exportLogs)
                {
                    // A failing batch adds its message to the list and the loop carries on, so the
                    // returned data may be partial.
                    try
                    {
                        var batch = _logRepository.ListLogsForJobs(qJobIds);
                        logEntries = logEntries == null ? batch : logEntries.Concat(batch);
                    }
                    catch (Exception ex)
                    {
                        messages.Add(ex.Message);
                    }
                }
                
                if (exportHistory)
                {
                    try
                    {
                        var batch = _logRepository.ListJobs(qJobIds);
                        jobs = jobs == null ? batch : jobs.Concat(batch);
                    }
                    catch (Exception ex)
                    {
                        messages.Add(ex.Message);
                    }
                }

                if (exportTasks)
                {
                    try
                    {
                        var batch = _logRepository.ListJobItems(qJobIds);
                        jobItems = jobItems == null ? batch : jobItems.Concat(batch);
                    }
                    catch (Exception ex)
                    {
                        messages.Add(ex.Message);
                    }
                }
            }

            // success is true only when no batch failed, and the error text joins every failure
            // message.
            var result = !messages.Any();
            if (messages.Any())
            {
                message = "The logs failed to export:\n\n"+string.Join("\\", messages);
            }
            
            return (result, logEntries, jobs, jobItems, message);
        }
        
        #endregion
        
        #region Helper functions

        private DataTable ToDataTable(IEnumerable<LogEntry> logs)
        {
            DataTable datatable = new DataTable();

            // The columns are added in this order, and each row below is filled in the same order.
            datatable.Columns.Add(IdColumnName, typeof(int));
            datatable.Columns.Add(DateColumnName, typeof(DateTime));
            datatable.Columns.Add(TypeColumnName, typeof(string));
            datatable.Columns.Add(MessageColumnName, typeof(string));

            // If enumerating the logs throws, the rows added so far are kept, the stack trace goes
            // to the console, and the partial table is returned.
            try
            {
                foreach (var log in logs)
                {
                    datatable.Rows.Add(new object[]
                    {
                        log.Id,
                        log.Date,
                        log.LogType,
                        log.Message,
                    });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }

            return datatable;
        }

        #endregion
        
        #region Constants

        /// <summary>
        /// Public so callers can read the returned DataTable's columns by name.
        /// </summary>
        public const string IdColumnName = "Id";
        
        public const string DateColumnName = "Date";

        public const string TypeColumnName = "Type";

        public const string MessageColumnName = "Message";

        #endregion
    }
}
