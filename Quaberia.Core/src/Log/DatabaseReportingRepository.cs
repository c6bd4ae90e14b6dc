/*
 * Stores and reads job and job-item records in the log database for IReportingRepository. Inserts
 * save at once so the new Id can be returned, while updates and deletes only stage changes on the
 * context and need a later SubmitChanges. Workflow job lookups go through one newest-first,
 * untracked query, which the inherited paging and counting helpers consume.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Log
{
    public class DatabaseReportingRepository : BaseDatabaseRepository<LogDatabase>, IReportingRepository
    {
        public DatabaseReportingRepository(LogDatabase context) : base(context)
        {
        }
        
        /// <summary>
        /// The ResultCode is stored as its name, which is the form GetLastFailedJobForWorkflow
        /// compares against.
        /// </summary>
        public int InsertJob(string workflowId, DateTime startDate, DateTime endDate, ResultCode result, JobTriggerEnum trigger)
        {
            Job job = new Job
            {
                WorkflowId = workflowId,
                StartDate = startDate,
                EndDate = endDate,
                Result = result.ToString(),
                Trigger = trigger
            };

            Context.JobTable.Add(job);
            
            // Saved before reading job.Id so that a key generated on save is filled in.
            SubmitChanges();
            
            return job.Id;
        }
        
        /// <summary>
        /// Only arguments that are not null overwrite fields, and an unknown jobNumber does
        /// nothing. The entity is marked Modified but nothing is saved here, so the caller must
        /// call SubmitChanges.
        /// </summary>
        public void UpdateJob(int jobNumber, DateTime? endDate, ResultCode? result, string archivePath)
        {
            var job = Context.JobTable.Where(j => j.Id == jobNumber).FirstOrDefault();
            
            if (job != null)
            {
                if (endDate != null)
                {
                    job.EndDate = (DateTime)endDate;
                }
                
                if (result != null)
                {
                    job.Result = result.ToString();
                }
                
                if (archivePath != null)
                {
                    job.ArchivePath = archivePath;
                }

                Context.Entry(job).State = System.Data.Entity.EntityState.Modified;
            }
        }
        
        public int InsertJobItem(int jobNumber, string taskId, string taskName, string taskType, DateTime startDate, DateTime endDate, string result, int inCount, int outCount, int errorCount)
        {
            JobItem jobItem = new JobItem
            {
                JobNumber = jobNumber,
                TaskId = taskId,
                TaskName = taskName,
                TaskType = taskType,
                StartDate = startDate,
                EndDate = endDate,
                Result = result,
                InCount = inCount,
                OutCount = outCount,
                ErrorCount = errorCount
            };
            
            Context.JobItemTable.Add(jobItem);
            
            SubmitChanges();
            
            return jobItem.Id;
        }
        
        /// <summary>
        /// Same rules as UpdateJob: null arguments leave fields unchanged, a missing item is
        /// ignored, and saving is left to the caller.
        /// </summary>
        public void UpdateJobItem(int jobItemNumber, DateTime? endDate, string result, int? inCount, int? outCount, int? errorCount)
        {
            var jobItem = Context.JobItemTable.Where(j => j.Id == jobItemNumber).FirstOrDefault();

            if (jobItem != null)
            {
                if (endDate != null)
                {
                    jobItem.EndDate = (DateTime)endDate;
                }

                if (result != null)
                {
                    jobItem.Result = result;
                }

                if (inCount != null)
                {
                    jobItem.InCount = (int)inCount;
                }

                if (outCount != null)
                {
                    jobItem.OutCount = (int)outCount;
                }

                if (errorCount != null)
                {
                    jobItem.ErrorCount = (int)errorCount;
                }

                Context.Entry(jobItem).State = System.Data.Entity.EntityState.Modified;
            }
        }
        
        /// <summary>
        /// Pages run newest job first, and a pageSize of -1 returns every job.
        /// </summary>
        public IEnumerable<Job> GetJobPageForWorkflow(string workflowId, int pageNo, int pageSize)
        {
            return PaginateResults(GetJobsForWorkflowQuery(workflowId), pageSize, pageNo);
        }
        
        public int GetJobPagesForWorkflow(string workflowId, int pageSize)
        {
            return GetPageCount(GetJobsForWorkflowQuery(workflowId), pageSize);
        }
        
        public int GetJobCountForWorkflow(string workflowId)
        {
            return GetCount(GetJobsForWorkflowQuery(workflowId));
        }

        /// <summary>
        /// The query is ordered by descending Id, so the first match is the most recently inserted
        /// job whose result is none of the four success or cancelled names. Returns null if there
        /// is none.
        /// </summary>
        public Job GetLastFailedJobForWorkflow(string workflowId)
        {
            var query = GetJobsForWorkflowQuery(workflowId).Where(j => 
                j.Result != nameof(ResultCode.Success) 
                && j.Result != nameof(ResultCode.SuccessData) 
                && j.Result != nameof(ResultCode.SuccessNoData) 
                && j.Result != nameof(ResultCode.Cancelled));
            
            return query.FirstOrDefault();
        }

        private IQueryable<Job> GetJobsForWorkflowQuery(string workflowId)
        {
            // AsNoTracking means jobs read here are not tracked by the context, so edits made to
            // them are not saved by SubmitChanges.
            var jobs = Context.JobTable.AsNoTracking().Where(job => job.WorkflowId == workflowId).OrderByDescending(job => job.Id);
            
            return jobs;
        }
        
        public IEnumerable<JobItem> GetJobItemsForJob(int jobNumber)
        {
            var jobItems = Context.JobItemTable.AsNoTracking().Where(jobItem => jobItem.JobNumber == jobNumber).OrderBy(jobItem => jobItem.StartDate);
            
            return jobItems;
        }
        
        /// <summary>
        /// Single throws when no job, or more than one, has this number.
        /// </summary>
        public Job GetJob(int jobNumber)
        {
            var result = Context.JobTable.Where(job => job.Id == jobNumber).Single();
            
            return result;
        }
        
        public IEnumerable<Job> GetJobsForWorkflow(string workflowId)
        {
            // Unlike the paged queries, these are tracked and sorted oldest first, so taking the
            // first n yields the oldest jobs.
            var jobs = Context.JobTable.Where(job => job.WorkflowId == workflowId).OrderBy(job => job.StartDate);
            
            return jobs;
        }

        public IEnumerable<Job> GetJobsForWorkflow(string workflowId, DateTime dateTo)
        {
            // dateTo is exclusive: a job starting exactly at dateTo is left out.
            var jobs = Context.JobTable.Where(job => job.WorkflowId == workflowId && job.StartDate < dateTo).OrderBy(job => job.StartDate);
            
            return jobs;
        }
        
        public void DeleteJob(int jobNumber)
        {
            // Items are staged for removal before their job, and both removals take effect only at
            // the next SubmitChanges.
            DeleteJobItemsForJob(jobNumber);
            
            var jobs = Context.JobTable.Where(job => job.Id == jobNumber);

            Context.JobTable.RemoveRange(jobs.ToArray());
        }
        
        public void DeleteJobsForWorkflow(string workflowId)
        {
            var jobs = Context.JobTable.Where(job => job.WorkflowId == workflowId);
            
            // Each job's items are staged for removal together with the job itself; nothing is
            // saved here.
            foreach (Job job in jobs)
            {
                DeleteJobItemsForJob(job.Id);
                
                Context.JobTable.Remove(job);
            }
        }
        
        /// <summary>
        /// Matches on the item's own Id, so an unknown id removes nothing.
        /// </summary>
        public void DeleteJobItem(int id)
        {
            var jobItems = Context.JobItemTable.Where(job => job.Id == id);
            
            Context.JobItemTable.RemoveRange(jobItems.ToArray());
        }
        
        /// <summary>
        /// Removes every item whose JobNumber matches; when nothing matches, nothing is removed.
        /// </summary>
        public void DeleteJobItemsForJob(int jobId)
        {
            var jobItems = Context.JobItemTable.Where(job => job.JobNumber == jobId);
            
            Context.JobItemTable.RemoveRange(jobItems.ToArray());
        }
    }
}
