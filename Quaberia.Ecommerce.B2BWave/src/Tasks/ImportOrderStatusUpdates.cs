/*
 * Sends order status changes to each order's change_status.json path. Initialise loads the
 * available order statuses from status_orders.json into OrderStatusCache once. Validate first
 * confirms through an id_eq query on orders.json that the order exists, then checks the record's
 * status_order_id against the cached list. Errors from both checks are gathered together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Task("Import Order Status Updates", "Workflow")]
    [HelpLink("b2b-wave/import-order-status-updates.html")]
    [Serializable]
    public class ImportOrderStatusUpdates : B2BWaveBaseImportGenericAPIResponseObject<OrderStatusUpdate>
    {
        /// <summary>
        /// Shared by every record this task instance validates; stays null until Initialise has
        /// filled it.
        /// </summary>
        private List<OrderStatus> OrderStatusCache;

        public ImportOrderStatusUpdates() : base("order_status_updates")
        {
            Name = "Import Order Status Updates";
        }

        /// <summary>
        /// Loads only while the cache is still null, so repeated calls reuse the first list; if the
        /// request yields null the cache stays null and the next call tries again.
        /// </summary>
        protected override void Initialise()
        {
            // If the cache has not been initialised then load it up. This can then be used to validate the records later
            if (OrderStatusCache == null)
            {
                OrderStatusCache = new List<OrderStatus>();
                OrderStatusCache = Client.Get<List<OrderStatus>>($"status_orders.json", null);
            }
        }

        protected override string Resource(OrderStatusUpdate record)
        {
            return $"orders/{record.order_id}/change_status.json";
        }

        protected override string FriendlyIdentifier(OrderStatusUpdate record)
        {
            return record.order_id;
        }
        protected override bool Validate(OrderStatusUpdate record, out List<string> errors)
        {

            errors = new List<string>();

            if (string.IsNullOrEmpty(record.order_id))
                errors.Add($"The order status update does not have an {nameof(record.order_id)}");
            else
            {
                var criteria = new KeyValuePair<string, string>($"{B2BWaveGetCriteria.CommonGetCriteriaEnum.id_eq.ToString()}", record.order_id);
                if (!Client.Exists<B2BWaveOrder>("orders.json", criteria))
                    errors.Add($"There was an issue retrieving the {nameof(record.order_id)} for order record '{FriendlyIdentifier(record)}'. {$"There were no orders found matching the query {nameof(B2BWaveGetCriteria.CommonGetCriteriaEnum.id_eq)} = {record.order_id}"}.");
            }

            if (string.IsNullOrEmpty(record.status_order_id))
                errors.Add($"The order record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.status_order_id)}.");
            else
            {
                // When the cache is null or empty the status check is skipped, so any non-empty
                // status_order_id passes.
                if (OrderStatusCache != null && OrderStatusCache.Count > 0)
                {
                    // Ids are compared by exact string equality against every cached status.
                    if (!OrderStatusCache.Select(os => os.id).Contains(record.status_order_id))
                        errors.Add($"There was an issue retrieving the {nameof(record.status_order_id)} for order record '{FriendlyIdentifier(record)}'. {$"There were no order statuses found matching the query status_order_id_eq = {record.status_order_id}"}.");
                }
            }

            return errors.Count == 0;
        }
    }
}
