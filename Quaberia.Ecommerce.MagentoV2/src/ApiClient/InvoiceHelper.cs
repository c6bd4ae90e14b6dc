/*
 * Finds Magento invoices by id and works out an invoice's id from whatever reference it carries,
 * keeping fetched invoices in a per-instance dictionary. GetInvoiceId tries entity_id first, then
 * maps external_id through RunTime.Truth, then searches Magento by increment_id; only the search
 * result counts as confirmed. ValidateInvoice writes the resolved id back onto the invoice and,
 * when the id is unconfirmed, fetches it through GetInvoice, whose cache the search also fills.
 */
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    public class InvoiceHelper
    {
        #region Constructor

        public InvoiceHelper(MagentoV2ApiClient client)
        {
            _client = client;
            _invoiceCache = new Dictionary<int, Invoice>();
        }

        #endregion Constructor

        #region Public Methods

        public Invoice GetInvoice(int? id, ILog log, bool ignoreErrors = false)
        {
            Invoice invoice = null;

            // Unlike the customer lookup, zero and negative ids are still requested; only a null
            // id returns null straight away.
            if (id != null)
            {
                if (_invoiceCache.ContainsKey((int)id))
                {
                    invoice = _invoiceCache[(int)id];
                }
                else
                {
                    try
                    {
                        MagentoRestRequest request = new MagentoRestRequest();
                        request.Resource = "invoices/" + id;
                        var response = _client.Execute<Invoice>(request);
                        // A null response or body is cached as null, so this helper does not
                        // request that id again.
                        _invoiceCache[(int)id] = response?.Data;
                        invoice = response?.Data;
                    }
                    catch (Exception ex)
                    {
                        // Cached before rethrowing, so after one failure with ignoreErrors false,
                        // later calls for the same id return null instead of throwing.
                        _invoiceCache[(int)id] = null;
                        if (ignoreErrors)
                        {
                            log.Warning(string.Format("Lookup failed for invoice ID {0}: {1}", id, ex.Message));
                        }
                        else
                        {
                            throw new Exception(string.Format("Lookup failed for invoice ID {0}", id), ex);
                        }
                    }
                }
            }

            return invoice;
        }

        /// <summary>
        /// Returns null when none of entity_id, external_id or increment_id leads to an id;
        /// validated becomes true only when the increment_id search finds the invoice.
        /// </summary>
        public int? GetInvoiceId(Invoice invoice, ILog log, out bool validated)
        {
            int? id = invoice.entity_id;

            validated = false; // In most cases we will only find a reference to the invoice, not a validated id.

            if (id == null && !string.IsNullOrEmpty(invoice.external_id))
            {
                // We don't have an invoice ID, but we do have an external id. Lookup the invoice ID from the Truth Table.
                string invoiceIdRaw = RunTime.Truth.GetInternalId(invoice, invoice.external_id, null);
                // A truth-table value that is empty or not an integer, such as "INV-7", leaves id
                // null, so the increment_id search still runs.
                int invoiceId = 0;
                if (!string.IsNullOrEmpty(invoiceIdRaw) && int.TryParse(invoiceIdRaw, out invoiceId))
                {
                    log.Debug(string.Format("Found matching invoice where external_id = {0}", invoice.external_id), LogLevelEnum.Task);
                    id = invoiceId;
                }
                if (id == null)
                {
                    log.Debug(string.Format("No matching invoice found where external_id = {0}", invoice.external_id), LogLevelEnum.Task);
                }
            }

            if (id == null && !string.IsNullOrEmpty(invoice.increment_id))
            {
                Filter filter = new Filter()
                {
                    Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "increment_id"),
                    Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, invoice.increment_id),
                    condition_type_enum = ConditionTypeEnum.Equal
                };

                // We dont have an external_id or an entity_id. Query Magento and look for invoices with a matching increment_id.
                SearchCriteria searchCriteria = new SearchCriteria();
                // Only the first matching invoice is fetched; if several share an increment_id,
                // the rest are ignored.
                searchCriteria.page_size = 1;
                searchCriteria.filter_groups.Add(new FilterGroup() { filters = new List<Filter>() { filter } });

                MagentoRestRequest request = new MagentoRestRequest();
                request.Resource = "invoices";
                request.AddSearchCriteria(searchCriteria);

                var response = _client.Execute<ListResponse<Invoice>>(request);

                // A missing response, body or items list throws, while an empty items list just
                // falls through to the not-found log and a null id.
                if (response != null && response.Data != null && response.Data.items != null)
                {
                    if (response.Data.items.Count > 0)
                    {
                        log.Debug(string.Format("Found matching invoice in Magento where increment_id = {0}", invoice.increment_id), LogLevelEnum.Task);
                        // Caching the found invoice lets a later GetInvoice for this id reuse it
                        // without another request.
                        _invoiceCache[(int)response.Data.items[0].entity_id] = response.Data.items[0];
                        id = response.Data.items[0].entity_id;
                        validated = true;
                    }
                }
                else
                {
                    throw new Exception(string.Format("An unexpected error occurred when trying to find the invoice with increment_id = {0} in Magento", invoice.increment_id));
                }

                if (id == null)
                {
                    log.Debug(string.Format("No matching invoice found in Magento where increment_id = {0}", invoice.increment_id), LogLevelEnum.Task);
                }
            }

            return id;
        }

        /// <summary>
        /// Overwrites invoice.entity_id with the resolved id, even when that id is null.
        /// </summary>
        public bool ValidateInvoice(Invoice invoice, ILog log)
        {
            bool validated;
            invoice.entity_id = GetInvoiceId(invoice, log, out validated);
            if (!validated) // Validate the id against the Magento API. This is a bit more heavy handed.
            {
                // Called with ignoreErrors false, so a failing request throws; a null id, or an id
                // cached as null, gives false.
                return (GetInvoice(invoice.entity_id, log) != null);
            }
            else
            {
                return true;
            }
        }

        #endregion Public Methods

        #region Private Members

        private MagentoV2ApiClient _client;
        /// <summary>
        /// Keyed by Magento entity_id; entries can be null for ids whose lookup failed or returned
        /// nothing, and nothing is ever removed.
        /// </summary>
        private Dictionary<int, Invoice> _invoiceCache;

        #endregion Private Members
    }
}
