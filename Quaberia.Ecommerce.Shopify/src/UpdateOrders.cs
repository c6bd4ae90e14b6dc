/*
 * Applies order-level field changes to existing Shopify orders. PreValidateRecord rejects any
 * record that carries fulfillments, line items, refunds, shipping lines or tax lines. It then
 * looks the order up by id or name and copies the found id onto the record. ProcessRecord sends
 * the update using that id, then sets metafields on the returned order.
 * GetFriendlyRecordIdentifier labels records by order name in log messages when a name is present.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [TaskAttribute("Import Order Updates", "Workflow")]
    [HelpLink("shopify/import-order-updates.html")]
    public class UpdateOrders : BaseUploadTask<Order>
    {
        public UpdateOrders() : base("order_updates")
        {
            Name = "Import Order Updates";
            PreventReprocessing = false;
        }

        #region Validate, Filter & Process
        
        protected override bool PreValidateRecord(Order record)
        {
            // Every collection check runs before returning, so one record reports all its
            // unsupported collections at once. Null or empty arrays pass.
            bool valid = true;

            if (record.Fulfillments != null && record.Fulfillments.Length > 0)
            {
                LogError(record, "Fulfillments are not supported by this task. Please use the Import Order Fulfillment task instead.");
                valid = false;
            }

            if (record.LineItems != null && record.LineItems.Length > 0)
            {
                LogError(record, "Order item updates are not supported. Please remove the LineItems collection from the XML.");
                valid = false;
            }

            if (record.Refunds != null && record.Refunds.Length > 0)
            {
                LogError(record, "Refunds are not supported by this task. Please remove the Refunds collection from the XML.");
                valid = false;
            }

            if (record.ShippingLines != null && record.ShippingLines.Length > 0)
            {
                LogError(record, "Shipping line updates are not supported by this task. Please remove the ShippingLines collection from the XML.");
                valid = false;
            }

            if (record.TaxLines != null && record.TaxLines.Length > 0)
            {
                LogError(record, "Tax line updates are not supported by this task. Please remove the TaxLines collection from the XML.");
                valid = false;
            }

            // The lookup is skipped for records that already failed, which avoids an API call that
            // would be wasted.
            if (valid)
            {
                if (OrderHelper.PerformOrderLookup(Client, record.Id, record.Name, out var order, out var messageSubject, out var messageIdentifier, out var response))
                {
                    // Replacing the id with the found order's id lets a record that only gave a
                    // name reach ProcessRecord with an id.
                    record.Id = order.Id;
                    _log.Debug($"Shopify order {record.Id} found matching criteria ({messageSubject} = {messageIdentifier})", Core.Objects.LogLevelEnum.Task);
                }
                else
                {
                    LogError(record, response);
                    valid = false;
                }
            }

            return valid;
        }
        
        protected override IEnumerable<Order> ProcessRecord(Order record)
        {
            // The cast to long depends on PreValidateRecord having filled record.Id through the
            // lookup.
            var orderResponse = Client.Orders.UpdateOrder((long)record.Id, record);

            var order = orderResponse.Order;
            // Success is flagged on the order returned by the API, not on the input record, and
            // that order is what gets yielded.
            order.Success = true;
            

            // The input record's metafields are applied against the updated order's id, and the
            // result replaces the returned order's metafields.
            order.MetaFields = SetMetaFields("orders", order.Id, record.MetaFields, record);

            return new List<Order> { order };
        }

        protected override string GetFriendlyRecordIdentifier(Order record)
        {
            if (!string.IsNullOrEmpty(record.Name))
            {
                return $"order with name '{record.Name}'";
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
        
        #endregion
    }
}
