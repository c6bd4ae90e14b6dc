/*
 * Sends job invoice or PO number updates read from my_mobile_workers_upload_job_numbers.xml. Each
 * job lands in the fail or success file according to the API outcome. The records are the Jobs
 * list of the input data, and responses are matched back to them by job_number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Enums;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [Serializable]
    [Task("Update Job Invoice/PO Number", "Workflow")]
    [HelpLink("mymobileworkers/import-job-number-updates.html")]
    public class UpdateJobNumber : MyMobileWorkersUploadBase<Job, JobResponse, JobResponses>
    {
        #region Constructors

        public UpdateJobNumber() : base("job_numbers")
        {
            Name = "Update Job Invoice/PO Number";
            StatusSpecific = true;
        }

        #endregion Constructors

        #region Properties

        [Category("Import Settings")]
        [DisplayName("Status Specific")]
        [Description("Use either the invoice_update or status (status specific) call")]
        public bool StatusSpecific { get; set; }

        #endregion Properties

        #region Methods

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

        /// <summary>
        /// Plain equality of job_number; with duplicate numbers in the input, every response
        /// matches the first such job.
        /// </summary>
        protected override bool Match(Job record, JobResponse response)
        {
            return record.job_number == response.job_number;
        }

        /// <summary>
        /// Update rather than Upload, so the base Parameters adds api_key to this request.
        /// </summary>
        protected override MethodEnum Method()
        {
            return MethodEnum.Update;
        }

        /// <summary>
        /// The client returns a list of response batches. Their failed and successful entries are
        /// merged in batch order into one JobResponses.
        /// </summary>
        protected override JobResponses GetResponses(object responseData)
        {
            var response = (List<MyMobileWorkersResponseData>)responseData;
            var responses = new JobResponses();
            foreach (var resp in response)
            {
                responses.Failed.AddRange(resp.Jobs.Failed);
                responses.Successful.AddRange(resp.Jobs.Successful);
            }
            return responses;
        }

        protected override string Reference(Job record)
        {
            return record.job_number;
        }

        protected override string Resource()
        {
            // StatusSpecific, true by default, selects the invoicing status call; otherwise
            // update_invoice is used.
            return StatusSpecific ? "jobs/job/status/invoicing" : "jobs/job/status/update_invoice";
        }

        #endregion Methods
    }
}
