/*
 * Exports quotations to XML under a "Quotations" root, building on the paged export base.
 * Initialize loads all quotation statuses once per run. Each page request then gains one
 * "statuses" query parameter for each requested status name, with each name mapped to its id
 * through that cache. When the options are on, each quotation's partial client and contact are
 * replaced with full records fetched by id, which costs one extra API call per quotation for each
 * option. Unknown status names and unsupported ExportStatus types throw, which ends the export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Quikflw.Objects;
using Quaberia.Common;
using RestSharp;
using Quaberia.Core.Extensions;

namespace Quaberia.SAAS.Quikflw.Tasks
{
    [Task("Export Quotations", "Workflow")]
    public class ExportQuotations : QuikflwExportBase<Quotation>
    {
        [Category("Export Settings")]
        [DisplayName("Export Status")]
        [Description("Status of the Zigaflow Quotation. Supported Quaberia Object Types: Static, Variable, List.")]
        public QuaberiaObject ExportStatus { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Clients")]
        [Description("Optionally export related client from Zigaflow.")]
        public bool ExportClients { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Contacts")]
        [Description("Optionally export related contact from Zigaflow.")]
        public bool ExportContacts { get; set; }

        /// <summary>
        /// Filled by Initialize and consulted by GenerateStatusFilter for every page.
        /// </summary>
        List<QuotationStatus> QuotationStatuses { get; set; }

        public ExportQuotations()
            : base("Quotations", "zigaflow_export_quotations.xml")
        {
            this.Name = "Export Quotations";
        }

        /// <summary>
        /// The base calls this after the output file is open but before the first page is
        /// requested, so status lookups are ready when filters are built.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            //Get list of all statuses
            QuotationStatuses = Client.Quotations.GetQuotationStatuses().Data;
        }

        protected override ApiResponse<Quotation> GetRecords(List<Parameter> filters)
        {
            // Adds the status parameters to the list the base built for this page; the list is new
            // for each page, so statuses are not duplicated across pages.
            GenerateStatusFilters(ref filters);

            var response = Client.Quotations.GetListOfQuotations(filters);

            return response;
        }

        /// <summary>
        /// Replaces the embedded stubs in place; a null quotation or one with no client or contact
        /// id is left untouched.
        /// </summary>
        protected override Quotation PostProcess(Quotation quotation)
        {
            // Get client if required.
            if (ExportClients)
            {
                if(!string.IsNullOrEmpty(quotation?.Client?.Id))
                { 
                    quotation.Client = Client.Clients.GetClientById(quotation.Client.Id);
                }
            }
            
            // Get contact if required.
            if (ExportContacts)
            {
                if(!string.IsNullOrEmpty(quotation?.Contact?.Id))
                {
                    quotation.Contact = Client.Clients.GetContactById(quotation.Contact.Id);
                }
            }

            return quotation;
        }

        /// <summary>
        /// A static or variable value yields at most one status filter, while a list value yields
        /// one per non-blank entry. Any other object type throws only when the status setting is
        /// non-empty.
        /// </summary>
        private void GenerateStatusFilters(ref List<Parameter> filters)
        {
            // Relies on the conversions QuaberiaObject provides to string and to a list of strings.
            if (!string.IsNullOrWhiteSpace(ExportStatus) || ((List<string>)ExportStatus).Any())
            {
                if (ExportStatus.Type == QuaberiaObjectType.StaticValue || ExportStatus.Type == QuaberiaObjectType.VariableValue)
                {
                    QueryParameter filter = GenerateStatusFilter( ExportStatus);
                    if (filter != null) 
                    { 
                        filters.Add(filter);
                    }
                }
                else if (ExportStatus.Type == QuaberiaObjectType.ListValue)
                {
                    foreach (string status in ((List<string>)ExportStatus))
                    {
                        QueryParameter filter = GenerateStatusFilter(status);
                        if (filter != null)
                        {
                            filters.Add(filter);
                        }
                    }
                }
                else
                { throw new Exception("Unsupported Quaberia Object type specified within Export Status."); }
            }
        }

        /// <summary>
        /// Blank input returns null, so no filter is added. Otherwise the name must equal a cached
        /// status name exactly, including case. For example, "Accepted" with a cached entry whose
        /// Name is "Accepted" and Id is "3" yields statuses=3. An unmatched name throws, and so
        /// does a null cache, meaning Initialize has not run.
        /// </summary>
        public QueryParameter GenerateStatusFilter(string status)
        {
            QueryParameter filter = null;

            if (!string.IsNullOrWhiteSpace(status))
            {
                if (QuotationStatuses != null)
                {
                    var match = QuotationStatuses.FirstOrDefault(x => x.Name == status);
                    if (match != null)
                    {
                        filter = new QueryParameter("statuses", match.Id);
                    }
                    else
                    {
                        throw new Exception($"Unable to find Zigaflow Quotation Status with name '{status}'.");
                    }
                }
                else
                {
                    throw new Exception("An unexpected error occurred while establishing the Zigaflow Quotation Status.");
                }
            }

            return filter;
        }
    }
}
