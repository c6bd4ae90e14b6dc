/*
 * Sets the status of job records through the client's Update path. It supplies the jobs, the
 * status-update resource, the shared parameters with the chosen status added, and each job's
 * number as its reference. The reply from Update is a list with one response object per job
 * request, and GetResponses merges the list into a single JobResponses. Jobs are matched to
 * responses by job number, and failed and successful jobs are appended to the task's result sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Enums;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [TaskAttribute("Update Job Status", "Workflow"), Serializable, HelpLink("mymobileworkers/import-job-status-updates.html")]
    public class UpdateJobStatus : MyMobileWorkersUploadBase<Job, JobResponse, JobResponses>
    {
        /// <summary>
        /// The constructor sets this to the fixed value JOB_COMPLETED; when it holds no value,
        /// Parameters returns null.
        /// </summary>
        [DisplayName("Update Status")]
        [Description("The status to update jobs to. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses")]
        [Category("Import Settings")]
        public QuaberiaObject UpdateStatus { get; set; }

        public UpdateJobStatus() : base("jobs")
        {
            Name = "Update Job Status";
            UpdateStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "JOB_COMPLETED");
        }

        /// <summary>
        /// Appends rather than replaces, unlike the import tasks, so failures from repeated calls
        /// build up on the same Jobs list.
        /// </summary>
        protected override void AddFailedRecords(List<Job> failed)
        {
            MyMobileWorkersDataFailed.Jobs.AddRange(failed);
        }

        protected override void AddSuccesfulRecords(List<Job> successful)
        {
            MyMobileWorkersDataSuccessful.Jobs.AddRange(successful);
        }

        protected override List<Job> GetRecords()
        {
            return MyMobileWorkersData.Jobs;
        }

        protected override bool Match(Job record, JobResponse response)
        {
            return record.job_number == response.job_number;
        }

        protected override MethodEnum Method()
        {
            return MethodEnum.Update;
        }

        /// <summary>
        /// Expects the List&lt;MyMobileWorkersResponseData&gt; built by
        /// MyMobileWorkersApiClient.Update, with one entry for each job that got a non-empty reply.
        /// The failed and successful lists of every entry are concatenated in order.
        /// </summary>
        protected override JobResponses GetResponses(object responseData)
        {
            List<MyMobileWorkersResponseData> datas = (List<MyMobileWorkersResponseData>)responseData;
            JobResponses jobResponses = new JobResponses();

            foreach (var data in datas)
            {
                jobResponses.Failed.AddRange(data.Jobs.Failed);
                jobResponses.Successful.AddRange(data.Jobs.Successful);
            }

            return jobResponses;
        }

        /// <summary>
        /// Returns null when no status is set, and the client's Action throws when an update is
        /// given null parameters.
        /// </summary>
        protected override NameValueCollection Parameters()
        {
            if (UpdateStatus.HasValue)
            {
                NameValueCollection parameters = base.Parameters();
                parameters.Add("status", (string)UpdateStatus);
                return parameters;
            }

            return null;
        }

        /// <summary>
        /// The job number identifies each record, and Match pairs records with responses by the
        /// same number.
        /// </summary>
        protected override string Reference(Job record)
        {
            return record.job_number;
        }

        protected override string Resource()
        {
            return "jobs/job/status/update";
        }


    }
}
