/*
 * Sends order payment updates to B2BWave, one record per order, with each request addressed to
 * that order's own path. Validate rejects a record with no order_id. Otherwise it runs an id_eq
 * query on orders.json to confirm the order exists before the record is accepted.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Task("Import Order Payment Updates", "Workflow")]
    [HelpLink("b2b-wave/import-order-payment-updates.html")]
    [Serializable]
    public class ImportOrderPaymentUpdates : B2BWaveBaseImportGenericAPIResponseObject<OrderPaymentUpdate>
    {
        public ImportOrderPaymentUpdates() : base("order_payment_updates")
        {
            Name = "Import Order Payment Updates";
        }

        /// <summary>
        /// For example order_id 1001 gives orders/1001.json.
        /// </summary>
        protected override string Resource(OrderPaymentUpdate record)
        {
            return $"orders/{record.order_id}.json";
        }

        protected override string FriendlyIdentifier(OrderPaymentUpdate record)
        {
            return record.order_id.ToString();
        }

        protected override bool Validate(OrderPaymentUpdate record, out List<string> errors)
        {

            errors = new List<string>();

            // order_id is nullable, so a missing value is caught here before .Value is read below.
            if (!record.order_id.HasValue)
                errors.Add($"The order payment update does not have an {nameof(record.order_id)}");
            else
            {
                // The criteria key comes from the enum name, id_eq, and is matched against the
                // order number as a string.
                var criteria = new KeyValuePair<string, string>($"{B2BWaveGetCriteria.CommonGetCriteriaEnum.id_eq.ToString()}", record.order_id.Value.ToString());
                if (!Client.Exists<B2BWaveOrder>("orders.json", criteria))
                    errors.Add($"There was an issue retrieving the {nameof(record.order_id)} for order record '{FriendlyIdentifier(record)}'. {$"There were no orders found matching the query {nameof(B2BWaveGetCriteria.CommonGetCriteriaEnum.id_eq)} = {record.order_id}"}.");
            }

            return errors.Count == 0;
        }
    }
}
