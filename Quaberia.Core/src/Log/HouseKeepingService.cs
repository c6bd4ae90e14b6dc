using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Log
{
    /// <summary>
    /// This class is used to delete sets of jobs, including jobitems and log messages
    /// after the housekeeping criteria for the workflow are met.
    /// </summary>
    public class HouseKeepingService : IDisposable
    {
        #region private variables

        private ILogRepository _logRepository;
        private IReportingRepository _reportingRepository;
        private ITimeProvider _timeProvider;
        private LogDatabase _ldb;
        private const int HouseKeepingBatchSize = 100;

        #endregion

        #region constructors

        /// <summary>
        /// Owns its own database context, shared by both repositories so one save covers both;
        /// Dispose closes it.
        /// </summary>
        public HouseKeepingService()
        {
            _ldb = new LogDatabase();
            _logRepository = new DatabaseLogRepository(_ldb);
            _reportingRepository = new DatabaseReportingRepository(_ldb);
            _timeProvider = new DefaultTimeProvider();
        }

        /// <summary>
        /// With injected repositories no context is owned, so Dispose does nothing.
        /// </summary>
        public HouseKeepingService(ILogRepository logRepo, IReportingRepository reportingRepo, ITimeProvider timeProvider)
        {
            _logRepository = logRepo;
            _reportingRepository = reportingRepo;
            _timeProvider = timeProvider;
        }

        #endregion

        #region functions

        public void Dispose()
        {
            if (_ldb != null)
            {
                _ldb.Database.Connection.Close();
                _ldb.Dispose();
            }
        }

        /// <summary>
        /// Performs house keeping to remove jobs, including joitems and log messages.
        /// </summary>
        /// <param name="workflow">The workflow to perform housekeeping for. Its log housekeeping
        /// settings determine the amount of history to keep.
        /// </param>
        /// <param name="fullHouseKeeping">When false, at most one batch of jobs is removed.</param>
        public void PerformHouseKeeping(Workflow workflow, bool fullHouseKeeping)
        {
            if (workflow.LogHouseKeeping.Type != LogHouseKeepingSettingsTypeEnum.NotEnabled)
            {
                IEnumerable<Job> jobs = null;
                if (workflow.LogHouseKeeping.Type == LogHouseKeepingSettingsTypeEnum.NumberOfDays)
                {
                    // NumberOfDays keeps jobs started within the last Number days; for example
                    // Number = 30 deletes jobs started over 30 days before now.
                    var date = _timeProvider.Now().AddDays(-1 * workflow.LogHouseKeeping.Number);
                    jobs = _reportingRepository.GetJobsForWorkflow(workflow.Id, date);
                    if (!fullHouseKeeping)
                    {
                        jobs = jobs.Take(HouseKeepingBatchSize);
                    }
                }
                else if (workflow.LogHouseKeeping.Type == LogHouseKeepingSettingsTypeEnum.NumberOfJobs)
                {
                    var count = _reportingRepository.GetJobCountForWorkflow(workflow.Id);
                    //we only do a house-keeping when we are above our threshold
                    if (count > workflow.LogHouseKeeping.Number)
                    {
                        // Deletes only the excess: 130 jobs with a limit of 100 gives 30 to
                        // delete, taken from the oldest since GetJobsForWorkflow sorts by start
                        // date.
                        var delta = count - workflow.LogHouseKeeping.Number;
                        if (!fullHouseKeeping)
                        {
                            delta = Math.Min(delta, HouseKeepingBatchSize);
                        }
                        jobs = _reportingRepository.GetJobsForWorkflow(workflow.Id).Take(delta);
                    }
                }
                
                if ((jobs != null) && (jobs.Count() > 0))
                {
                    // Ids are read out first so the query is not re-enumerated while deletions are
                    // being staged.
                    var jobIds = jobs.Select(j => j.Id).ToList();
                    
                    //delete in a single transaction to make it more atomic
                    foreach (var jobId in jobIds)
                    {
                        _reportingRepository.DeleteJob(jobId);
                        _logRepository.DeleteLogsForJob(jobId);
                    }

                    // Both repositories share one context in the default constructor, so their
                    // changes are written together here.
                    _reportingRepository.SubmitChanges();
                    _logRepository.SubmitChanges();
                }
            }
        }

        #endregion
    }
}
