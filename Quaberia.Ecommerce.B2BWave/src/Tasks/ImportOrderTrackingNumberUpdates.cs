/*
 * Sends shipping tracking numbers for B2BWave orders to each order's set_shipping_tracking.json
 * path, one record per order. Validate requires both order_id and shipping_tracking, and confirms
 * through an id_eq query on orders.json that the order exists. It reports all failures together,
 * so a record missing both fields gets two errors.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Task("Import Order Tracking Number Updates", "Workflow")]
    [HelpLink("b2b-wave/import-order-tracking-number-updates.html")]
    [Serializable]
    public class ImportOrderTrackingNumberUpdates : B2BWaveBaseImportGenericAPIResponseObject<OrderTrackingNumberUpdate>
    {
        public ImportOrderTrackingNumberUpdates() : base("order_tracking_number_updates")
        {
            Name = "Import Order Tracking Number Updates";
        }

        /// <summary>
        /// For example order_id "5001" gives orders/5001/set_shipping_tracking.json.
        /// </summary>
        protected override string Resource(OrderTrackingNumberUpdate record)
        {
            return $"orders/{record.order_id}/set_shipping_tracking.json";
        }

        protected override string FriendlyIdentifier(OrderTrackingNumberUpdate record)
        {
            return record.order_id;
        }

        protected override bool Validate(OrderTrackingNumberUpdate record, out List<string> errors)
        {

            errors = new List<string>();

            // The existence lookup runs only when order_id is present; its failure and the missing
            // tracking number below can both be reported for one record.
            if (string.IsNullOrEmpty(record.order_id))
                errors.Add($"The order record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.order_id)}.");
            else
            {
                var criteria = new KeyValuePair<string, string>($"{B2BWaveGetCriteria.CommonGetCriteriaEnum.id_eq.ToString()}", record.order_id);
                if (!Client.Exists<B2BWaveOrder>("orders.json", criteria))
                    errors.Add($"There was an issue retrieving the {nameof(record.order_id)} for order record '{FriendlyIdentifier(record)}'. {$"There were no orders found matching the query {nameof(B2BWaveGetCriteria.CommonGetCriteriaEnum.id_eq)} = {record.order_id}"}.");
            }

            // Only emptiness is checked; the tracking value's format is not validated here.
            if (string.IsNullOrEmpty(record.shipping_tracking))
                errors.Add($"The order record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.shipping_tracking)}.");

            return errors.Count == 0;
        }
    }
}
