/*
 * Exports jobs in a given status whose changes fall between a start point and now, either by
 * update time or by status changes in activity history. Parameters always requires a status and
 * sends it with start_date and end_date. Count then moves DateModified forward to the newest job
 * update, unless DownloadAll is set, so a later run of this instance continues from there.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [Serializable]
    [Task("Export Jobs", "Workflow")]
    [HelpLink("mymobileworkers/export-jobs.html")]
    public class DownloadJobs : MyMobileWorkersDownloadBase
    {
        #region Constructors

        public DownloadJobs() : base("jobs")
        {
            Name = "Export Jobs";
            // The default window starts one day before the task is created.
            DateModified = DateTime.Now.AddDays(-1);
            DownloadAll = false;
            GetJobsByActivityHistoryStatus = false;
            JobStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "JOB_VERIFIED");
        }

        #endregion Constructors

        #region Properties

        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when exporting modified records.")]
        public DateTime DateModified { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("Optionally export all records from My Mobile Workers.")]
        public bool DownloadAll { get; set; }

        [Category("Export Settings")]
        [DisplayName("Get Jobs By Statuses in Activity History.")]
        [Description("Optionally download jobs based on the status changes during the completion of a job on the device. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses")]
        public bool GetJobsByActivityHistoryStatus { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Status")]
        [Description("Jobs with this status will be exported. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses")]
        public QuaberiaObject JobStatus { get; set; }

        #endregion Properties

        #region Methods

        protected override int Count()
        {
            if (!DownloadAll)
            {
                // The loop keeps the largest parsed time, so the sort order does not affect the
                // resulting DateModified.
                foreach (var job in MyMobileWorkersData.Jobs.OrderBy(j => j.updated_at).ToList())
                {
                    // DateTime.Parse uses the current culture and throws on text it cannot read,
                    // which ends the run as Fail.
                    DateTime updated = DateTime.Parse(job.updated_at);
                    if (updated > DateModified) DateModified = updated;
                }
            }

            return MyMobileWorkersData.Jobs.Count;
        }

        protected override string Resource()
        {
            // Both resources receive the same status and date parameters from Parameters below.
            return GetJobsByActivityHistoryStatus ? "jobs/status" : "jobs/updated_between";
        }

        protected override NameValueCollection Parameters()
        {
            // Checked for both resources. Without a status the exception is thrown while the
            // request is being built, and RunInternal logs it as a failure.
            if (JobStatus.HasValue)
            {
                var nameValueCollection = base.Parameters();
                nameValueCollection.Add("status", (string)JobStatus);
                // DownloadAll uses DateTime.MinValue as the start, so the window covers every job
                // up to now.
                nameValueCollection.Add("start_date", DownloadAll ? new DateTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : DateModified.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                nameValueCollection.Add("end_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

                return nameValueCollection;
            }
            throw new Exception("The GetJobsByStatus call available via the My Mobile Workers API requires a job status to be provided, please make sure you have entered a value into the task setting.");
        }

        #endregion Methods
    }
}
