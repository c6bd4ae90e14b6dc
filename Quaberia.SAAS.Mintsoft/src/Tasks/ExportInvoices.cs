/*
 * Exports invoices from Mintsoft's accounting invoice list and can attach each invoice's client
 * from a lookup loaded once per task instance. With the New export type, only invoices since
 * DateCreated are requested. Each record seen pushes a working date to one second past its own
 * date, and after the run DateCreated moves forward to that working date, so the next run starts
 * after the newest invoice. Initialise runs after the base task has assigned Client, so the client
 * lookup can call the API.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RestSharp;
using Quaberia.SAAS.Mintsoft.API.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Mintsoft.Enums;
using Model = Quaberia.SAAS.Mintsoft.Model;

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    [Task("Export Invoices", "Workflow")]
    [HelpLink("/mintsoft/export-invoices")]
    public class
        ExportInvoices : BaseMintsoftExportTask<Model.Invoice>
    {
        /// <summary>
        /// Holds the running maximum of invoice date plus one second for the current run, and is
        /// reset from DateCreated at the start of each run.
        /// </summary>
        private DateTime _workingDateCreated;
        /// <summary>
        /// Client lookup keyed by client ID. It stays null until a run with ExportClient enabled
        /// fills it, and later runs of this instance then reuse it.
        /// </summary>
        private Dictionary<long, Client> _clientCache;

        public ExportInvoices()
        {
            Name = "Export Invoices";
        }

        [Category("Export Settings")]
        [DisplayName("Export Client")]
        [Description(
            "Optionally include the related client data in your export.")]
        public bool ExportClient { get; set; }
        

        [Category("Mintsoft Settings")]
        [DisplayName("Export Type")]
        [Description(
            "Select the type of export you wish to execute.")]
        public InvoicesExportType ExportType { get; set; }

        [Category("Mintsoft Settings")]
        [DisplayName("Date Created")]
        [Description(
            "Export records created on or after the given date.")]
        public DateTime DateCreated { get; set; } = DateTime.Now.AddDays(-1);

        protected override void Initialise()
        {
            // Our client data will be very small and won't change
            // between each execution of this task. Therefore we only need
            // to construct our cache of client data once.
            if (_clientCache == null && ExportClient)
            {
                _clientCache = new Dictionary<long, Client>();

                RestRequest request = new RestRequest("/api/Client");

                RestResponse<List<Client>> response =
                    Client.Execute<List<Client>>(request);

                if (response != null && response.Data != null)
                {
                    for (int i = 0;
                        i < response.Data.Count;
                        ++i)
                    {
                        // Add throws on a repeated client ID, and the base task's exception
                        // handling then ends the run as failed.
                        _clientCache.Add(
                            response.Data[i].ID,
                            response.Data[i]);
                    }
                }
            }
        }

        protected override string Resource => "/api/Accounting/Invoice/List";

        protected override void AssignCustomQueryParameters(RestRequest request)
        {
            // Any export type other than New sends no date filter at all.
            if (ExportType == InvoicesExportType.New)
            {
                request.AddQueryParameter(
                    "SinceDate",
                    DateCreated.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        protected override string GetFriendlyIdentifier(Model.Invoice record)
        {
            return record.Name;
        }

        /// <summary>
        /// We want to keep track of the last few invoices that are created
        /// so that each new process can use that information.
        /// </summary>
        /// <param name="record">The invoice being exported.</param>
        protected override void ProcessRecord(Model.Invoice record)
        {
            base.ProcessRecord(record);

            if (record.Date.HasValue)
            {
                DateTime dateCreated = record.Date.Value;

                // Keeps the latest value. For example, invoices at 09:00:10 and then 09:00:05
                // leave the working date at 09:00:11, because the second check finds 09:00:06
                // smaller. The extra second keeps the newest invoice out of the next "on or after"
                // request.
                if (_workingDateCreated < dateCreated.AddSeconds(1))
                {
                    _workingDateCreated =
                        dateCreated.AddSeconds(1);
                }
            }

            if (ExportClient)
            {
                if (record.ClientId.HasValue)
                {
                    // A client ID that is missing from the lookup leaves Client unset rather than
                    // failing.
                    if (_clientCache.ContainsKey(
                            record.ClientId.Value))
                    {
                        record.Client =
                            _clientCache[record.ClientId.Value];
                    }
                }
            }
        }

        protected override QuaberiaObject RunMintsoftInternal()
        {

            _workingDateCreated = DateCreated;

            QuaberiaObject output = base.RunMintsoftInternal();

            // The setting only moves forward, so a run that returns no dated invoices leaves
            // DateCreated as it was.
            if (_workingDateCreated > DateCreated)
            {
                DateCreated = _workingDateCreated;
            }

            return output;
        }
    }
}
