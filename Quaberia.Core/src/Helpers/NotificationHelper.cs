/*
 * Builds a table of notifications about workflow runs since a given date, read from the log
 * database. Three grouped queries run in a fixed order: failed jobs, then records that errored
 * inside jobs that ended in success, then successful jobs. Each adds rows tagged Error, Warning or
 * Info. The mapping from workflow id to path is fetched at most once and shared by all three
 * passes. Any result whose workflow id is missing from that mapping is dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
    public static class NotificationHelper
    {
        /// <summary>
        /// Rows come back grouped as Error, then Warning, then Info. If nothing since dateFrom
        /// matches, the table is returned with its columns but no rows.
        /// </summary>
        public static DataTable GetNotifications(DateTime dateFrom)
        {
            DataTable dtNotification = new DataTable();
            // The column order must match the argument order of every Rows.Add call below.
            dtNotification.Columns.Add("Type", typeof(string));
            dtNotification.Columns.Add("Notification", typeof(string));
            dtNotification.Columns.Add("Occurrences", typeof(int));
            dtNotification.Columns.Add("Last Occurrence", typeof(DateTime));
            dtNotification.Columns.Add("Path", typeof(string));

            // This stays null until some query returns results, so the mapping is never loaded
            // when there is nothing to report.
            Dictionary<string, string> dictWorkflows = null;

            using (LogDatabase logDb = new LogDatabase())
            {
                // Show Errors
                var iqErrors = logDb.JobTable
                    .Where(job => job.StartDate >= dateFrom &&
                        job.Result != ResultCode.Success.ToString() &&
                        job.Result != ResultCode.SuccessData.ToString() &&
                        job.Result != ResultCode.SuccessNoData.ToString() &&
                        job.Result != ResultCode.Unknown.ToString()).
                    GroupBy(job => job.WorkflowId).
                    Select(grpJob => new
                    {
                        WorkflowId = grpJob.Key,
                        Count = grpJob.Count(),
                        LastOccurrence = grpJob.Max(t => t.StartDate)
                    });
                // A failure is a job since dateFrom whose Result is none of the three success
                // codes and is not Unknown. Failures are grouped per workflow with a run count and
                // the latest start. A job whose Result is Unknown appears in no section at all.
                if (iqErrors.Count() > 0)
                {
                    dictWorkflows = RunTime.GetWorkflowIdMapping();

                    foreach (var job in iqErrors)
                    {
                        // Workflow ids with no entry in the mapping are skipped without notice, so
                        // their counts never reach the table.
                        if (dictWorkflows.ContainsKey(job.WorkflowId))
                        {
                            string path = dictWorkflows[job.WorkflowId];

                            // Only the file name without its extension is shown. For example, a
                            // path ending in "Import.wf" is displayed as 'Import'.
                            string notification = string.Format(@"The '{0}' workflow failed.",
                                System.IO.Path.GetFileNameWithoutExtension(path));
                            dtNotification.Rows.Add("Error", notification, job.Count, job.LastOccurrence, path);
                        }
                    }
                }

                // Show Warnings
                var iqWarnings = logDb.JobItemTable.Join(
                    logDb.JobTable,
                    jobItem => jobItem.JobNumber,
                    job => job.Id,
                    (jobItem, job) => new
                    {
                        jobItem,
                        job
                    }).
                Where(t => t.jobItem.StartDate >= dateFrom &&
                    t.jobItem.InCount > 0 &&
                    t.jobItem.ErrorCount > 0 &&
                    (t.job.Result == ResultCode.Success.ToString() ||
                    t.job.Result == ResultCode.SuccessData.ToString() ||
                    t.job.Result == ResultCode.SuccessNoData.ToString())).
                GroupBy(t => new { t.job.WorkflowId, t.jobItem.TaskName }, t => new
                {
                    job = t.job,
                    jobItem = t.jobItem
                }).
                Select(grpJobItem => new
                {
                    WorkflowId = grpJobItem.Key.WorkflowId,
                    TaskName = grpJobItem.Key.TaskName,
                    Occurrences = grpJobItem.Sum(t => t.jobItem.ErrorCount),
                    LastOccurrence = grpJobItem.Max(t => t.jobItem.StartDate)
                });

                // Warnings come from job items that read at least one record and reported errors,
                // inside jobs with a success code. The date filter uses the item's start date, not
                // the job's. Items are grouped per workflow and task name, and Occurrences sums
                // ErrorCount rather than counting items, so two items with 3 and 2 errors give 5.
                if (iqWarnings.Count() > 0)
                {
                    // The mapping is loaded here only if the error pass found nothing.
                    if (dictWorkflows == null)
                    {
                        dictWorkflows = RunTime.GetWorkflowIdMapping();
                    }

                    foreach (var jobItem in iqWarnings)
                    {
                        if (dictWorkflows.ContainsKey(jobItem.WorkflowId))
                        {
                            string path = dictWorkflows[jobItem.WorkflowId];

                            // The full path stays in the Path column, while the message shows only
                            // the task and the workflow's file name.
                            string issue = string.Format(@"The '{0}' task in the '{1}' workflow failed to process a record.",
                                jobItem.TaskName,
                                System.IO.Path.GetFileNameWithoutExtension(path));
                            dtNotification.Rows.Add("Warning", issue, jobItem.Occurrences, jobItem.LastOccurrence, path);
                        }
                    }
                }

                // Show Run Success Information
                var iqTotalSuccess = logDb.JobTable.
                    Where(job => job.StartDate >= dateFrom &&
                        (job.Result == ResultCode.Success.ToString() ||
                        job.Result == ResultCode.SuccessData.ToString() ||
                        job.Result == ResultCode.SuccessNoData.ToString())).
                    GroupBy(job => job.WorkflowId).
                    Select(grpJob => new
                    {
                        WorkflowId = grpJob.Key,
                        Count = grpJob.Count(),
                        LastOccurrence = grpJob.Max(t => t.StartDate)
                    });

                // This uses the same three success codes as the warning query, so one set of runs
                // can produce both a Warning row and an Info row for the same workflow.
                if (iqTotalSuccess.Count() > 0)
                {
                    if (dictWorkflows == null)
                    {
                        dictWorkflows = RunTime.GetWorkflowIdMapping();
                    }
                    foreach (var job in iqTotalSuccess)
                    {
                        if (dictWorkflows.ContainsKey(job.WorkflowId))
                        {
                            string path = dictWorkflows[job.WorkflowId];

                            string occurrence = string.Format(@"The '{0}' workflow ran successfully.",
                                    System.IO.Path.GetFileNameWithoutExtension(path));
                            // Here Occurrences is the number of successful runs, not an error
                            // total.
                            dtNotification.Rows.Add("Info", occurrence, job.Count, job.LastOccurrence, path);
                        }
                    }
                }
            }
            return dtNotification;
        }
    }
}
