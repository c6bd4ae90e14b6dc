/*
 * Exports deliveries through the shared export base, enriching each fetched delivery in
 * ProcessRecord with its organisation and, optionally, its quotation lines. Organisations are
 * fetched once per id and kept in a dictionary that lives as long as the task object, so repeated
 * ids cost one request. The API wrappers are built lazily on the run's Client. They are rebuilt
 * when none exists or when the wrapper's ApiClient reports that it is not open.
 */
using Quaberia.CRM.webCRM.Api;
using Quaberia.CRM.webCRM.Model;
using Quaberia.Core.Attributes;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.webCRM.Tasks
{
    [Task("Export Deliveries", "Workflow")]
    [HelpLink(Consts.HelpLink.ExportDeliveries)]
    public class ExportDeliveries : webCRMExportBase<Delivery>
    {
        private OrganisationApi m_OrganisationApi;
        /// <summary>
        /// Never cleared, so entries persist across runs of the same task instance. Whatever the
        /// lookup returns is stored and reused for that id.
        /// </summary>
        private Dictionary<int, Organisation> m_OrganisationCache;
        private DeliveryApi m_DeliveryApi;

        [Category("Export Settings")]
        [DisplayName("Export Delivery Lines")]
        [Description("Export related delivery lines or just export delivery header information.")]
        public bool ExportQuotationLines { get; set; }
        
        public ExportDeliveries() : base("Deliveries", "Delivery", Consts.Default.ExportDeliveriesOutputFile) 
        {
            Name = Consts.Task.ExportDeliveries;
        }

        internal override void ProcessRecord(Delivery t)
        {
            // Deliveries without an organisation id skip the lookup and get no Organisation
            // assigned here.
            if (t.OrganisationId.HasValue)
            {
                if (m_OrganisationCache == null)
                {
                    m_OrganisationCache = new Dictionary<int, Organisation>();
                }
                if (!m_OrganisationCache.ContainsKey(t.OrganisationId.Value))
                {
                    if (m_OrganisationApi == null || !m_OrganisationApi.ApiClient.IsOpen)
                    {
                        m_OrganisationApi = new OrganisationApi(Client);
                    }
                    var organisation = m_OrganisationApi.OrganisationsByIdGet(t.OrganisationId.Value);
                    m_OrganisationCache.Add(t.OrganisationId.Value, organisation);
                }
                if (m_OrganisationCache.ContainsKey(t.OrganisationId.Value))
                {
                    t.Organisation = m_OrganisationCache[t.OrganisationId.Value];
                }
            }           

            if (m_DeliveryApi == null || !m_DeliveryApi.ApiClient.IsOpen)
            {
                m_DeliveryApi = new DeliveryApi(Client);
            }
            if (ExportQuotationLines)
            {
                var lines = new List<QuotationLine>();
                var currentPage = 1;
                do
                {
                    // With PageSize 25, 60 lines arrive as 25, 25 and 10, and the loop stops after
                    // the third call. Exactly 50 lines need a third call that returns 0. t.Id must
                    // have a value, because .Value is read directly.
                    lines = m_DeliveryApi.DeliveriesByIdQuotationLinesGet(t.Id.Value, currentPage, PageSize);
                    t.Lines.AddRange(lines);
                    currentPage++;
                }
                while (lines.Count >= PageSize);
            }
        }
    }
}
