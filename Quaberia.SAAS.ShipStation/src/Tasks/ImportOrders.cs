/*
 * Imports orders in pages of five. Prevalidate logs every missing required field on a record and
 * passes it only when no non-Info message remains. ProcessPage sends a whole page to CreateOrders
 * in one request. It then matches each response back to its source order by OrderNumber and sorts
 * that order into the successful or failed list. GetFriendlyRecordIdentifier names records by
 * OrderNumber when one is present.
 */
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;
using Quaberia.SAAS.ShipStation.Objects;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    /// Quaberia task to import orders.
    /// </summary>
    [Task("Import Orders", TaskGroupNames.Workflow)]
    [HelpLink("https://docs.connector.example/workflow/documentation/shipstation/import-orders.html")]
    public class ImportOrders : BaseImportTask<Order>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportOrders" /> class.
        /// </summary>
        public ImportOrders() : base("orders")
        {
            Name = "Import Orders";
        }

        /// <inheritdoc />
        protected override int GetPageSize()
        {
            // Fixed page size for this task; each page ProcessPage receives goes to CreateOrders
            // in one call.
            return 5;
        }

        /// <inheritdoc />
        protected override bool Prevalidate(Order @record)
        {
            // Checks do not stop at the first failure, so each missing field gets its own log
            // call.
            if (string.IsNullOrEmpty(@record.OrderNumber))
            {
                LogRequiredFieldError(@record, nameof(@record.OrderNumber));
            }

            if (!@record.OrderDate.HasValue)
            {
                LogRequiredFieldError(@record, nameof(@record.OrderDate));
            }

            if (!@record.OrderStatus.HasValue)
            {
                LogRequiredFieldError(@record, nameof(@record.OrderStatus));
            }

            // Name is checked only when BillTo exists, so a null BillTo logs one error and is
            // never dereferenced.
            if (@record.BillTo == null)
            {
                LogRequiredFieldError(@record, nameof(@record.BillTo));
            }
            else if (string.IsNullOrEmpty(@record.BillTo.Name))
            {
                LogRequiredFieldError(@record, $"{nameof(@record.BillTo)}.{nameof(@record.BillTo.Name)}");
            }

            if (@record.ShipTo == null)
            {
                LogRequiredFieldError(@record, nameof(@record.ShipTo));
            }
            else
            {
                if (string.IsNullOrEmpty(@record.ShipTo.Name))
                {
                    LogRequiredFieldError(@record, $"{nameof(@record.ShipTo)}.{nameof(@record.ShipTo.Name)}");
                }

                if (string.IsNullOrEmpty(@record.ShipTo.Street1))
                {
                    LogRequiredFieldError(@record, $"{nameof(@record.ShipTo)}.{nameof(@record.ShipTo.Street1)}");
                }
            }

            if (@record.Items != null)
            {
                // An item without a Sku may lack a Name. For example, Sku 'A1' with an empty Name
                // logs an error, while an empty Sku with an empty Name logs nothing.
                @record.Items.ForEach(Item =>
                {
                    if (!string.IsNullOrEmpty(Item.Sku) && string.IsNullOrEmpty(Item.Name))
                    {
                        LogRequiredFieldError(@record, $"{nameof(Item)}.{nameof(Item.Name)}", $"{nameof(Item)}.{nameof(Item.Name)} is required if {nameof(Item)}.{nameof(Item.Sku)} is provided");
                    }
                });
            }

            return @record.Messages.Count(m => m.Type != MessageTypeEnum.Info) == 0; // Pass only if there are no errors and warnings
        }

        /// <inheritdoc />
        protected override PageImportResult<Order> ProcessPage(System.Collections.Generic.List<Order> page)
        {
            var result = new PageImportResult<Order>();
            var orderCreateResponse = Client.Orders.CreateOrders(page);
            foreach (OrderCreateResponse response in orderCreateResponse.Results)
            {
                // A response whose OrderNumber matches no order in the page is skipped. If two
                // orders share a number, the response maps to the first of them.
                var sourceOrder = page.FirstOrDefault(p => p.OrderNumber == response.OrderNumber);
                if (sourceOrder != null)
                {
                    // A null Success is treated the same as false.
                    if (response.Success.HasValue && response.Success.Value == true)
                    {
                        // Successfully created order
                        Parent.Log.Debug($"Order {response.OrderNumber} created", LogLevelEnum.Task);
                        // The created order's Id and OrderKey are copied onto the source order
                        // before it is listed as successful.
                        sourceOrder.Id = response.OrderId;
                        sourceOrder.OrderKey = response.OrderKey;
                        result.SuccessfulImports.Add(sourceOrder);
                    }
                    else
                    {
                        // Failed to create order
                        LogError(sourceOrder, response.ErrorMessage, MessageTypeEnum.Error);
                        result.FailedImports.Add(sourceOrder);
                    }
                }
            }

            return result;
        }

        /// <inheritdoc />
        protected override string GetFriendlyRecordIdentifier(Order @record)
        {
            // Falls back to the base identifier when OrderNumber is null or empty; OrderNumber
            // '1001' gives "order with OrderNumber 1001".
            return (string.IsNullOrEmpty(@record.OrderNumber)) ? base.GetFriendlyRecordIdentifier(@record) : $"order with OrderNumber {@record.OrderNumber}";
        }
    }
}
