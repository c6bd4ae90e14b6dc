/*
 * Exports invoices updated since a stored point in time, optionally filtered by job status. It can
 * also enrich each invoice with the full job record through one extra API call per invoice.
 * Parameters builds the since and status values for the invoices/since request. Count then walks
 * the returned invoices, fetches job details and moves DateModified to the newest updated_at, so
 * the next run of this instance starts from there.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Enums;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects;

namespace Quaberia.SAAS.MyMobileWorkers.Tasks
{
    [Serializable]
    [Task("Export Invoices", "Workflow")]
    [HelpLink("mymobileworkers/export-invoices.html")]
    public class DownloadInvoices : MyMobileWorkersDownloadBase
    {
        #region Constructors

        public DownloadInvoices() : base("jobs")
        {
            Name = "Export Invoices";
            DateModified = DateTime.Now;
            DownloadAll = false;
            GetJobDetailsWithInvoice = true;
            JobStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue, "");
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
        [DisplayName("Get Detailed Job Information Associated with Invoices")]
        [Description("Optionally download detailed job information with each invoice. By default the MMW invoice only contains the related job's number and external id.")]
        public bool GetJobDetailsWithInvoice { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Status")]
        [Description("Invoices with Jobs with this status will be exported. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses")]
        public QuaberiaObject JobStatus { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// latest starts from the current DateModified, so the value never moves backwards. It is
        /// advanced even when DownloadAll is set.
        /// </summary>
        protected override int Count()
        {
            DateTime latest = DateModified;
            foreach (var invoice in MyMobileWorkersData.Invoices)
            {
                // Invoices without a job number keep their short job reference and cost no extra
                // request.
                if (GetJobDetailsWithInvoice && !string.IsNullOrEmpty(invoice.job?.job_number))
                {
                    string uri = $"https://api.mymobileworkers.com:8181/api/1/{"jobs/job"}?";
                    // Reuses this task's Parameters, so each job request carries api_key, since
                    // and any status value along with job_number.
                    var param = Parameters();
                    param.Add("job_number", invoice.job.job_number);
                    MyMobileWorkersData result = (MyMobileWorkersData)MyMobileWorkersConnection.MyMobileWorkersApiClient.Action(uri, MethodEnum.Download, _log, param, null, "jobs", true);

                    // First throws on an empty job list, and RunInternal's catch then turns the
                    // run into Fail.
                    invoice.job = result.Jobs.First();
                    result = null;
                    param = null;
                }
                if (invoice.updated_at > latest) latest = invoice.updated_at;
            }

            DateModified = latest;
            return MyMobileWorkersData.Invoices.Count;
        }

        protected override string Resource()
        {
            return "invoices/since";
        }

        protected override NameValueCollection Parameters()
        {
            // DownloadAll sends DateTime.MinValue in invariant format, so the window covers every
            // invoice; otherwise the stored DateModified is sent.
            var since = DownloadAll ? new DateTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : DateModified.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string status = (string)JobStatus;

            var nameValueCollection = base.Parameters();
            nameValueCollection.Add("since", since);
            // An empty status sends no filter at all.
            if (!string.IsNullOrEmpty(status)) nameValueCollection.Add("status", status);

            return nameValueCollection;
        }

        #endregion Methods
    }
}
