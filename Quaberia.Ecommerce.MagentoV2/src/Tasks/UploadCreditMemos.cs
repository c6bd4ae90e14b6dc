/*
 * Imports credit memos into Magento over the REST API. Each record takes one of three routes:
 * create a credit memo directly, refund an invoice, or refund an order. RunMagentoInternal creates
 * the order and invoice helpers, runs the base upsert, and then clears the helpers, so the
 * per-record overrides can only use them during a run. PreValidateRecord does the following to
 * each record in place: it defaults the type, resolves the order and invoice ids, fills in the
 * address ids, and matches each item against the order or invoice. GetRecordBody and GetResource
 * use the same type to pick the payload and the endpoint. ProcessResponse handles the bare quoted
 * id that the refund endpoints return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Import Credit Memos", "Workflow"), HelpLink("magento-v2/import-credit-memos.html")]
    public class UploadCreditMemos : BaseMagentoV2UpsertTask<CreditMemo>
    {
        /// <summary>
        /// Endpoint for the CreateCreditMemo type. The two refund endpoints below take an id
        /// through string.Format, so an order_id of 42 gives "order/42/refund".
        /// </summary>
        private const string resource = "creditmemo/refund";
        private const string resourceRefundInvoice = "invoice/{0}/refund";
        private const string resourceRefundOrder = "order/{0}/refund";

        /// <summary>
        /// These helpers are set only while RunMagentoInternal is running and are null outside it.
        /// </summary>
        private OrderHelper _orderHelper;
        private InvoiceHelper _invoiceHelper;

        /// <summary>
        /// This is the fallback for whether a refund is offline. A record's own isOnline value
        /// takes precedence in GetRecordBody.
        /// </summary>
        [Category("Import Settings"), DisplayName("Refund Offline"), Description("Set to true to request that refunds are completed offline.")]
        public bool RefundOffline { get; set; }

        #region Constructor 

        public UploadCreditMemos()
            : base("magento_import_credit_memos_success.xml", "magento_import_credit_memos_fail.xml")
        {
            Name = "Import Credit Memos";
            // With PreventReprocessing on, PreValidateRecord rejects any record whose external_id
            // is already recorded under this task's parent. RefundOffline defaults to true, so the
            // default sends isOnline false or offlineRequested true.
            PreventReprocessing = true;
            RefundOffline = true;
        }

        #endregion

        #region Process

        protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _orderHelper = new OrderHelper(ApiClient);
            _invoiceHelper = new InvoiceHelper(ApiClient);
            // The helpers must exist before the base run, because the validation methods call them
            // for each record.
            var rtnVal = base.RunMagentoInternal(progress, log, input);
            _orderHelper = null;
            _invoiceHelper = null;
            return rtnVal;
        }

        /// <summary>
        /// Validation does not stop at the first failure. Independent checks still run, so one
        /// record can log several errors. The steps that need a resolved order (address lookup and
        /// item matching) run only while ok is still true.
        /// </summary>
        protected override bool PreValidateRecord(CreditMemo record)
        {
            bool ok = true;

            if (record.credit_memo_type == null) 
            {
                // If the credit memo type is not provided then the rest api should be used to create the credit memo.
                _log.Debug(string.Format("No credit_memo_type specified on {0}, this will be defaulted to {1}", GetFriendlyRecordIdentifier(record), CreditMemo.CreditMemoTypeEnum.CreateCreditMemo), LogLevelEnum.Task);
                record.credit_memo_type = CreditMemo.CreditMemoTypeEnum.CreateCreditMemo;
            }

            // The duplicate check applies only when external_id is non-empty. A record without an
            // external_id is never rejected as already processed.
            if (PreventReprocessing && !string.IsNullOrEmpty(record.external_id) && Core.RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, this.Parent.Id))
            {
                LogError(record, string.Format("The credit memo with external_id {0} has already been processed.", record.external_id), "Prevent Reprocessing");
                ok = false;
            }

            // Order resolution runs only for CreateCreditMemo and RefundOrder when order_id is
            // missing. RefundInvoice records are resolved through the invoice block below instead.
            if (record.order_id == null && (record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.CreateCreditMemo || record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.RefundOrder))
            {
                if (record.order == null || (record.order.entity_id == null && string.IsNullOrEmpty(record.order.increment_id) && string.IsNullOrEmpty(record.order.external_id)))
                {
                    LogError(record, "The order_id, order.entity_id, order.increment_id or order.external_id must be provided when importing a credit memo or refunding an order", "Pre-Validation");
                    ok = false;
                }
                else
                {
                    bool orderCreated;
                    // GetOrderId resolves the order from whichever of entity_id, increment_id or
                    // external_id is present. The orderCreated flag is not used afterwards.
                    record.order_id = _orderHelper.GetOrderId(record.order, this.Parent.Log, out orderCreated);
                    if (record.order_id == null)
                    {
                        LogError(record, "Unable to determine the order_id based on the data provided.", "Pre-Validation");
                        ok = false;
                    }
                }
            }

            if (record.invoice_id == null && record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.RefundInvoice)
            {
                if (record.invoice == null || (record.invoice.entity_id == null && string.IsNullOrEmpty(record.invoice.increment_id) && string.IsNullOrEmpty(record.invoice.external_id)))
                {
                    LogError(record, "The invoice_id, invoice.entity_id, invoice.increment_id or invoice.external_id must be provided when refunding an invoice", "Pre-Validation");
                    ok = false;
                }
                else
                {
                    bool invoiceCreated;
                    // The invoice is resolved the same way as the order, from entity_id,
                    // increment_id or external_id. A null result is treated as a failure.
                    record.invoice_id = _invoiceHelper.GetInvoiceId(record.invoice, this.Parent.Log, out invoiceCreated);
                    if (record.invoice_id == null)
                    {
                        LogError(record, "Unable to determine the invoice_id based on the data provided.", "Pre-Validation");
                        ok = false;
                    }
                }
            }

            // A billing address id is copied from the order only when the record does not supply
            // one and no earlier check has failed.
            if (ok && record.billing_address_id == null)
            {
                var order = _orderHelper.GetOrder(record.order_id, this.Parent.Log);
                record.billing_address_id = order.billing_address_id;
            }

            if (ok && record.shipping_address_id == null)
            {
                var order = _orderHelper.GetOrder(record.order_id, this.Parent.Log);
                // The shipping address is taken from the customer_address_id of the first shipping
                // assignment. If there are no assignments, or any link in that chain is null,
                // shipping_address_id stays null.
                if (order.extension_attributes != null && 
                    order.extension_attributes.shipping_assignments?.Length > 0)
                {
                    record.shipping_address_id = 
                        order.extension_attributes.shipping_assignments[0].shipping?.address?.customer_address_id;
                }
            }

            if (record.items != null)
            {
                // Every item needs either an order_item_id or a sku. This check runs even if
                // earlier checks have already set ok to false.
                if (record.items.Where(i => i.order_item_id == null && string.IsNullOrEmpty(i.sku)).Count() > 0)
                {
                    LogError(record, string.Format("You must provide either the order_item_id or sku for each item in the credit memo.", record.external_id), "Pre-Validation");
                    ok = false;
                }
            }

            // Item matching fills in whichever key each item lacks, sku or order_item_id.
            // Overwriting ok with the result is safe because this block runs only when ok is
            // already true.
            if (ok && record.items != null)
            {
                if (record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.CreateCreditMemo || 
                    record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.RefundOrder)
                {
                    ok = CheckOrderItems(record);
                }
                else
                {
                    ok = CheckInvoiceItems(record);
                }
            }

            return ok;
        }

        /// <summary>
        /// Matches each item to an invoice line, by order_item_id when given and otherwise by sku,
        /// and copies the other key onto the item. It then checks the quantity against the matching
        /// order line. If the invoice cannot be fetched, it throws instead of returning false.
        /// </summary>
        private bool CheckInvoiceItems(CreditMemo creditMemo)
        {
            bool ok = true;
            var invoice = _invoiceHelper.GetInvoice(creditMemo.invoice_id, this.Parent.Log);
            if (invoice != null)
            { 
                var order = _orderHelper.GetOrder(invoice.order_id, this.Parent.Log);
                foreach (var item in creditMemo.items)
                {
                    // A missing return_to_stock is set to false so that GetRecordBody always sees
                    // a definite value.
                    if(item.return_to_stock == null)
                    {
                        item.return_to_stock = false;
                    }
                    SalesDataInvoiceItem invoiceItem = null;
                    if(item.order_item_id != null)
                    {
                        invoiceItem = invoice.items.FirstOrDefault(i => i.order_item_id == item.order_item_id);
                        if (invoiceItem == null)
                        {
                            LogError(creditMemo, string.Format("No item with ID {0} was found on invoice {1}", item.order_item_id, invoice.increment_id), "Error");
                            ok = false;
                            // An unmatched item logs an error and is skipped. The loop continues
                            // so that every bad item in the credit memo is reported.
                            continue;
                        }
                        item.sku = invoiceItem.sku;
                    }
                    else
                    {
                        invoiceItem = invoice.items.FirstOrDefault(i => i.sku == item.sku);
                        if (invoiceItem == null)
                        {
                            LogError(creditMemo, "No item with sku " + item.sku + " was found on invoice " + invoice.increment_id, "Error");
                            ok = false;
                            continue;
                        }
                        item.order_item_id = invoiceItem.order_item_id;
                    }

                    var orderItem = order.items.FirstOrDefault(i => i.item_id == item.order_item_id);
                    // The refundable quantity is qty_invoiced minus qty_refunded on the order
                    // line, with null counted as 0. For example, 5 invoiced and 2 refunded leaves
                    // 3, so a qty of 4 fails and a qty of 3 passes.
                    double invoiceableQty = ((orderItem.qty_invoiced ?? 0d) - (orderItem.qty_refunded ?? 0d));
                    if (item.qty > invoiceableQty)
                    {
                        LogError(creditMemo, string.Format("The qty specified for the invoice item with sku {0} exceeds the quantity that can be refunded: {1}", item.sku, invoiceableQty), "Error");
                        ok = false;
                    }
                }
                return ok;
            }
            throw new Exception(string.Format("An unexpected error occurred when trying to find the sales order with id = {0} in Magento", creditMemo.order.entity_id));
        }

        /// <summary>
        /// Works like CheckInvoiceItems but checks the items against the order itself. An item's
        /// order_item_id is compared with each order line's item_id. If the order cannot be
        /// fetched, it throws.
        /// </summary>
        private bool CheckOrderItems(CreditMemo creditMemo)
        {
            bool ok = true;
            var salesOrder = _orderHelper.GetOrder(creditMemo.order_id, this.Parent.Log);
            if (salesOrder != null)
            {
                foreach (var item in creditMemo.items)
                {
                    if (item.return_to_stock == null)
                    {
                        item.return_to_stock = false;
                    }
                    SalesDataOrderItem orderItem = null;
                    if (item.order_item_id != null)
                    {
                        orderItem = salesOrder.items.FirstOrDefault(i => i.item_id == item.order_item_id);
                        if (orderItem == null)
                        {
                            LogError(creditMemo, string.Format("No item with ID {0} was found on order {1}", item.order_item_id, creditMemo.order.increment_id), "Error");
                            ok = false;
                            continue;
                        }
                        item.sku = orderItem.sku;
                    }
                    else
                    {
                        orderItem = salesOrder.items.FirstOrDefault(i => i.sku == item.sku);
                        if (orderItem == null)
                        {
                            LogError(creditMemo, string.Format("No item with sku {0} was found on order {1}", item.sku, creditMemo.order.increment_id), "Error");
                            ok = false;
                            continue;
                        }
                        item.order_item_id = orderItem.item_id;
                    }
                    // Uses the same limit as on invoices: invoiced minus refunded on this order
                    // line, with nulls counted as 0.
                    double refundableQty = ((orderItem.qty_invoiced ?? 0d) - (orderItem.qty_refunded ?? 0d));
                    if (item.qty > refundableQty)
                    {
                        LogError(creditMemo, string.Format("The qty specified for the order item with sku {0} exceeds the quantity that can be refunded: {1}", item.sku, refundableQty), "Error");
                        ok = false;
                    }
                }
                return ok;
            }
            throw new Exception(string.Format("An unexpected error occurred when trying to find the sales order with id = {0} in Magento", creditMemo.order.entity_id));
        }

        /// <summary>
        /// Both refund types get a separate refund payload built field by field from the record.
        /// CreateCreditMemo sends the whole record wrapped together with an offline flag.
        /// </summary>
        protected override object GetRecordBody(CreditMemo record)
        {
            if (record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.RefundInvoice ||
                record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.RefundOrder)
            {
                var returnToStockItemIds = new List<int>();
                var refund = new InvoiceOrderRefund();
                if (record.items != null && record.items.Length > 0)
                {
                    refund.items = new InvoiceOrderRefundItem[record.items.Length];
                    for (int i = 0; i < record.items.Length; i++)
                    {
                        refund.items[i] = new InvoiceOrderRefundItem();
                        refund.items[i].order_item_id = record.items[i].order_item_id;
                        refund.items[i].qty = record.items[i].qty;
                        // Items marked for return to stock are collected by order_item_id. Item
                        // validation has filled that id for every matched item, so Value is
                        // present for validated records.
                        if (record.items[i].return_to_stock != null && record.items[i].return_to_stock == true)
                        {
                            returnToStockItemIds.Add(record.items[i].order_item_id.Value);
                        }
                    }
                }
                refund.arguments.shipping_amount = record.shipping_amount;
                refund.arguments.adjustment_positive = record.adjustment_positive;
                refund.arguments.adjustment_negative = record.adjustment_negative;
                // extension_attributes is created only when at least one item returns to stock.
                // Otherwise it is left unset.
                if (returnToStockItemIds.Count > 0)
                {
                    refund.arguments.extension_attributes = new InvoiceOrderRefundArgumentsExtensionAttributes();
                    refund.arguments.extension_attributes.return_to_stock_items = returnToStockItemIds.ToArray();
                }
                // Only the first comment is copied into the refund payload. Any later entries in
                // comments are not sent on the refund routes.
                if (record.comments?.Length > 0)
                {
                    refund.appendComment = true;
                    refund.comment = new InvoiceOrderRefundComment();
                    refund.comment.is_visible_on_front = record.comments[0].is_visible_on_front;
                    refund.comment.comment = record.comments[0].comment;
                }
                refund.notify = record.notify;
                // The record's isOnline value wins when set. Otherwise it is the inverse of
                // RefundOffline, so the default RefundOffline of true sends isOnline false.
                if (record.isOnline != null)
                {
                    refund.isOnline = record.isOnline.Value;
                }
                else
                {
                    refund.isOnline = !RefundOffline;
                }
                return refund;
            }

            // The create route uses the same precedence but expresses it as offlineRequested. For
            // example, isOnline true on the record gives offlineRequested false, whatever
            // RefundOffline is.
            bool offlineRequested = RefundOffline;
            if (record.isOnline != null)
            {
                offlineRequested = !record.isOnline.Value;
            }

            return new CreditMemoRefund() { creditmemo = record, offlineRequested = offlineRequested  };
        }

        /// <summary>
        /// CreateCreditMemo responses are deserialised by the base handling. The refund endpoints
        /// reply with just a quoted id, which is parsed by hand below.
        /// </summary>
        protected override CreditMemo ProcessResponse(ref CreditMemo record, RestSharp.RestResponse<CreditMemo> response, ref bool rtnVal, string externalId)
        {
            if (record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.CreateCreditMemo)
            {
                return base.ProcessResponse(ref record, response, ref rtnVal, externalId);
            }

            // The content must be longer than its two quote characters. A body of "17" in quotes
            // gives newId "17", which sets unique_id and, since it is numeric, entity_id 17. The
            // id is then recorded against external_id so reprocessing prevention can find it
            // later. Any other content is logged as a parsed error.
            if (response.Content.Length > 2 && response.Content.StartsWith("\"") && response.Content.EndsWith("\""))
            {
                string newId = response.Content.Substring(1, response.Content.Length - 2);
                record.unique_id = newId;
                if (int.TryParse(newId, out int newIntId))
                {
                    record.entity_id = newIntId;
                }
                Core.RunTime.Truth.InsertRecord(typeof(Quaberia.Ecommerce.MagentoV2.Objects.CreditMemo).FullName, newId, record.external_id, this.Parent.Id);
                rtnVal = true;
            }
            else
            {
                LogError(record, this.ApiClient.ParseErrorResponse(response), "Error");
                rtnVal = false;
            }
            return record;
        }

        /// <summary>
        /// Create and update both call this method, so they share an endpoint. Any type other than
        /// the two refund types falls back to creditmemo/refund.
        /// </summary>
        private string GetResource(CreditMemo record)
        {
            if (record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.RefundInvoice)
            {
                return string.Format(resourceRefundInvoice, record.invoice_id);
            }
            else if (record.credit_memo_type == CreditMemo.CreditMemoTypeEnum.RefundOrder)
            {
                return string.Format(resourceRefundOrder, record.order_id);
            }
            else 
            {
                return resource;
            }
        }

        protected override string GetUpdateResource(CreditMemo record)
        {
            return GetResource(record);
        }

        protected override string GetCreateResource(CreditMemo record)
        {
            return GetResource(record);
        }

        /// <summary>
        /// Updates are sent as POST, the same verb used for creation on these endpoints.
        /// </summary>
        protected override RestSharp.Method GetUpdateMethod()
        {
            return RestSharp.Method.Post;
        }

        protected override string RecordTypeName { get; }

        #endregion
    }
}
