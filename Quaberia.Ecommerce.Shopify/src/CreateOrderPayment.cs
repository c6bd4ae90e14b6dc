/*
 * Imports payment transactions against existing Shopify orders. PreValidateRecord resolves each
 * record's order from its OrderId or OrderName and writes the matched order's Id back into the
 * record, or logs the lookup status and rejects the record. ProcessRecord then creates the
 * transaction on that order id and returns the created transaction. ProcessRecord reads
 * record.OrderId.Value, which only a successful lookup is shown to set.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [Task("Import Order Payment", "Workflow")]
    [HelpLink("shopify/import-order-payments.html")]
    public class CreateOrderPayment : BaseUploadTask<Transaction>
    {
        public CreateOrderPayment()
            : base("order_payments")
        {
            Name = "Import Order Payment";
            PreventReprocessing = true;
        }

        protected override bool PreValidateRecord(Transaction record)
        {
            bool result = true;

            if (OrderHelper.PerformOrderLookup(Client, record.OrderId, record.OrderName, out var order, out var field, out var value, out var status))
            {
                // Replacing OrderId with the matched order's Id gives a record identified only by
                // OrderName the numeric id that ProcessRecord needs.
                record.OrderId = order.Id;

                _log.Debug($"Shopify order {record.OrderId} found matching criteria ({field} = {value})", LogLevelEnum.Task);
            }
            else
            {
                LogError(record, status);

                // False marks the record as failing validation for the base task.
                result = false;
            }

            return result;
        }

        protected override IEnumerable<Transaction> ProcessRecord(Transaction record)
        {
            // The incoming record is sent as the transaction body, and the response's Transaction
            // is what gets returned.
            Transaction trans = Client.Orders.CreateTransaction(record.OrderId.Value, record).Transaction;

            // Success is set on the local copy of the response.
            trans.Success = true;

            return new List<Transaction>() { trans };
        }
    }
}
