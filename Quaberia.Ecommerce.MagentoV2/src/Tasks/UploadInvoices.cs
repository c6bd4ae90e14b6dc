/*
 * Creates Magento invoices against existing orders. Each record names its order by entity_id,
 * increment_id or external_id. An OrderHelper, which exists only while RunMagentoInternal runs,
 * turns that into an entity_id and loads the order so that the invoice lines can be checked
 * against the quantities still open. Lines given by sku are rewritten to order_item_id before the
 * invoice is posted to order/{entity_id}/invoice. A response body holding a quoted id marks
 * success, and that id is recorded in RunTime.Truth with the external_id, which is what the
 * reprocessing check later looks up.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.Consts;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Import Invoices", TaskType.Workflow)]
	[HelpLink("magento-v2/import-invoices.html")]
    public class UploadInvoices : BaseMagentoV2UpsertTask<Invoice>
    {
        protected override string RecordTypeName { get; }

        public UploadInvoices() :
            base("magento_import_invoices_success.xml", "magento_import_invoices_fail.xml")
        {
            Name = "Import Invoices";
        }

        /// <summary>
        /// Set only while RunMagentoInternal runs. PreValidateRecord, ProcessRecord,
        /// CheckOrderItems and GetResource all use it, so they depend on being called from inside a
        /// run.
        /// </summary>
        private OrderHelper _orderHelper;

        protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new helper is built for each run and bound to the current ApiClient, then cleared
            // once the base run returns.
            _orderHelper = new OrderHelper(ApiClient);

            var result = base.RunMagentoInternal(progress, log, input);

            _orderHelper = null;
                        
            return result;
        }

        /// <summary>
        /// The checks are cumulative, so every problem gets logged. The order-item check, which
        /// loads the order through the API, only runs when all the earlier checks passed.
        /// </summary>
        protected override bool PreValidateRecord(Invoice record)
        {
            bool valid = true;

            if (record.order == null 
                || (record.order.entity_id == null 
                    && String.IsNullOrEmpty(record.order.increment_id) 
                    && String.IsNullOrEmpty(record.order.external_id)))
            {
                this.LogError(record, "The order entity_id, increment_id or external_id must be provided", "Pre-Validation");
                valid = false;
            }
            else
            {
                // Overwrites entity_id with the id the helper resolves from whichever key was
                // given. A null result means the order could not be determined.
                record.order.entity_id = _orderHelper.GetOrderId(record.order, Parent.Log, out _);

                if (record.order.entity_id == null)
                {
                    this.LogError(record, "Unable to determine the order ID based on the data provided.", "Pre-Validation");
                    valid = false;
                }
            }

            // When PreventReprocessing is on, an external_id that RunTime.Truth already holds for
            // this task's parent rejects the invoice.
            if (this.PreventReprocessing &&
                !String.IsNullOrEmpty(record.external_id) &&
                RunTime.Truth.RecordExistsWithExternalId(typeof(Invoice).FullName, record.external_id, this.Parent.Id))
            {
                this.LogError(record, $"The invoice with external_id {record.external_id} has already been processed.", "Prevent Reprocessing");
                valid = false;
            }

            if (record.items != null)
            {
                // Each line needs either an order_item_id or a sku so it can be mapped onto an
                // order line, and each line also needs a qty, which is later checked against the
                // quantity still open.
                var invoiceItemsWithoutUniqueId = record.items.Where(i => (!i.order_item_id.HasValue && String.IsNullOrEmpty(i.sku)));
                if (invoiceItemsWithoutUniqueId.Count() > 0)
                {
                    this.LogError(record, $"You must provide either the order_item_id or sku for each item in the invoice.", "Pre-Validation");
                    valid = false;
                }
            }

            if (record.items != null)
            {
                var invoiceItemsWithoutQty = record.items.Where(i => (!i.qty.HasValue));
                if (invoiceItemsWithoutQty.Count() > 0)
                {
                    this.LogError(record, $"You must provide the qty for each item in the invoice.", "Pre-Validation");
                    valid = false;
                }
            }

            if (valid && record.items != null)
            {
                valid = CheckOrderItems(record);
            }

            return valid;
        }

        /// <summary>
        /// Checks the order through the helper and re-checks any lines, then POSTs the invoice.
        /// Returns true only when the response body is a quoted id.
        /// </summary>
        protected override bool ProcessRecord(ref Invoice record)
        {
            var valid = false;

            if (record.order == null)
            {
                this.LogError(record, "No order was specified, invoices are associated with an order so this must be provided in the data.", "Error");
            }
            else
            {
                if (_orderHelper.ValidateOrder(record.order, _log))
                {
                    if (record.items != null && record.items.Length > 0)
                    {
                        var result = CheckOrderItems(record);

                        if (!result)
                            return false;
                    }

                    var request = new MagentoRestRequest();
                    request.Resource = $"order/{record.order.entity_id}/invoice";
                    request.Method = Method.Post;
                    request.AddJsonBody(record);

                    var response = this.ApiClient.Execute<Invoice>(request);

                    // Determine if the response was successful and record has been added to Magento using the long int id                    
                    if (response.Content.Length > 2 && response.Content.StartsWith("\"") && response.Content.EndsWith("\""))
                    {
                        valid = true;
                        // A body such as "123" has length 5, passes the check and gives unique_id
                        // 123. The id, the external_id and the parent id are then stored for later
                        // reprocessing checks.
                        var intUniqueId = response.Content.Substring(1, response.Content.Length - 2);
                        record.unique_id = intUniqueId;
                        RunTime.Truth.InsertRecord(typeof(Invoice).FullName, intUniqueId, record.external_id, this.Parent.Id);
                    }
                }
                else
                {
                    this.LogError(record, "No matching order was found in Magento.", "Error");
                }
            }

            return valid;
        }

        /// <summary>
        /// Loads the order and maps each invoice line to an order line, so that only order_item_id
        /// is left set on the line. Lines that do not match are logged and skipped. If the order
        /// itself cannot be loaded, the method throws.
        /// </summary>
        private bool CheckOrderItems(Invoice invoice)
        {
            bool valid = true;

            var order = _orderHelper.GetOrder(invoice.order.entity_id, Parent.Log, false);

            if (order != null)
            {
                foreach (var item in invoice.items)
                {
                    SalesDataOrderItem orderItem;

                    if (item.order_item_id != null)
                    {
                        orderItem = order.items.FirstOrDefault(i => i.item_id == item.order_item_id);

                        if (orderItem == null)
                        {
                            this.LogError(invoice, $"No item with ID {item.order_item_id} was found on order {invoice.order.increment_id}", "Error");
                            valid = false;
                            continue;
                        }

                        if (!String.IsNullOrEmpty(item.sku))
                        {
                            item.sku = null; //invoice items are mutually exclusive for sku and order_item_id, set sku to null if same line has both
                        }
                    }
                    else
                    {
                        orderItem = order.items.FirstOrDefault(i => i.sku == item.sku);

                        if (orderItem == null)
                        {
                            this.LogError(invoice, $"No item with sku {item.sku} was found on order {invoice.order.increment_id}", "Error");
                            valid = false;
                            continue;
                        }

                        item.order_item_id = orderItem.item_id;
                        item.sku = null; //invoice items are mutually exclusive for sku and order_item_id
                    }

                    // The open quantity is ordered minus invoiced minus cancelled, with missing
                    // invoiced or cancelled values counted as 0. For example, ordered 5, invoiced
                    // 2 and cancelled 1 leaves 2, so qty 3 is rejected and qty 2 is allowed.
                    double maxQty = (orderItem.qty_ordered.Value - (orderItem.qty_invoiced ?? 0) - (orderItem.qty_canceled ?? 0));

                    if (item.qty > maxQty)
                    {
                        this.LogError(invoice, $"The qty specified for the order item with sku {orderItem.sku} exceeds the quantity that can be invoiced: {maxQty}", "Error");
                        valid = false;
                    }
                }

                return valid;
            }
            else
            {
                throw new Exception($"An unexpected error occurred when trying to find the sales order with id = {invoice.order.entity_id} in Magento");                
            }
        }

        /// <summary>
        /// Uses the same quoted-id check as ProcessRecord. Any other body is turned into an error
        /// message by ApiClient.ParseErrorResponse, and rtnVal is set to false.
        /// </summary>
        protected override Invoice ProcessResponse(ref Invoice record, RestResponse<Invoice> response, ref bool rtnVal, string externalId)
        {
            // Determine if the response was successful and record has been added to Magento using the long int id
            if (response.Content.Length > 2 && response.Content.StartsWith("\"") && response.Content.EndsWith("\""))
            {
                var intUniqueId = response.Content.Substring(1, response.Content.Length - 2);
                record.unique_id = intUniqueId;
                RunTime.Truth.InsertRecord(typeof(Invoice).FullName, intUniqueId, record.external_id, this.Parent.Id);
                rtnVal = true;
            }
            else
            {
                LogError(record, ApiClient.ParseErrorResponse(response), "Error");
                rtnVal = false;
            }

            return record;
        }

        /// <summary>
        /// Prefers the order's increment_id and then its entity_id, giving for example "invoice for
        /// order 100001". When neither is set, the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Invoice record)
        {
            if (record.order != null)
            {
                if (!String.IsNullOrEmpty(record.order.increment_id))
                {
                    return $"invoice for order {record.order.increment_id}";
                }
                else if (record.order.entity_id != null)
                {
                    return $"invoice for order ID {record.order.entity_id}";
                }
            }
            return base.GetFriendlyRecordIdentifier(record);
        }

        protected override string GetUpdateResource(Invoice record)
        {
            return GetResource(record);         
        }

        protected override string GetCreateResource(Invoice record)
        {
            return GetResource(record);
        }

        /// <summary>
        /// Resolves entity_id again and writes it onto the record before building the path, so both
        /// create and update target order/{entity_id}/invoice.
        /// </summary>
        private string GetResource(Invoice record)
        {

            record.order.entity_id = _orderHelper.GetOrderId(record.order, Parent.Log, out _);

            return $"order/{record.order.entity_id}/invoice";
        }

        protected override Method GetUpdateMethod()
        {
            // Updates also use POST, against the same invoice resource that creates use.
            return Method.Post;
        }
    }
}
