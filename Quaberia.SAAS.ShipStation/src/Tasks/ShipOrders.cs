using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.ShipStation.Model;
using Quaberia.SAAS.ShipStation.Objects;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    /// Quaberia task to mark orders as shipped.
    /// </summary>
    [Task("Mark Orders As Shipped", TaskGroupNames.Workflow)]
    [HelpLink("https://docs.connector.example/workflow/documentation/shipstation/mark-orders-as-shipped.html")]
    public class ShipOrders : BaseImportTask<ShipOrder>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShipOrders" /> class.
        /// </summary>
        public ShipOrders() : base("ship_orders")
        {
            Name = "Mark Orders As Shipped";
            // Marking an order as shipped is not meant to be repeated, so reprocessing is turned
            // off.
            PreventReprocessing = true;
        }

        /// <inheritdoc />
        protected override int GetPageSize()
        {
            // ProcessPage only handles records[0], so any page size above 1 would leave records
            // unsent.
            return 1;
        }

        /// <inheritdoc />
        protected override bool Prevalidate(ShipOrder @record)
        {
            // A missing OrderId is resolved from OrderNumber here. This costs one ListOrders call
            // per record that has no id.
            if (@record.OrderId == null)
            {
                if (string.IsNullOrEmpty(@record.OrderNumber))
                {
                    LogRequiredFieldError(@record, $"{nameof(@record.OrderNumber)}", $"{nameof(@record.OrderNumber)} is required if {nameof(@record.OrderId)} is not provided");
                }
                else
                {
                    // Find order by ordernumber
                    var orders = Client.Orders.ListOrders(page: 1, pageSize: 2, orderNumber: @record.OrderNumber);
                    // A page size of 2 is enough to tell one match from several. Zero or several
                    // matches fail the record instead of guessing.
                    if (orders.Results.Count == 1)
                    {
                        // Successfully located the shipped order
                        @record.OrderId = orders.Results[0].Id;
                    }
                    else if (orders.Results.Count > 1)
                    {
                        // More than one order in ShipStation that matches. Unable to determine right one to mark as shipped.
                        LogRequiredFieldError(@record, $"{nameof(@record.OrderNumber)}", $"There is more than one order in ShipStation with {nameof(@record.OrderNumber)} '{@record.OrderNumber}'");
                    }
                    else
                    {
                        // Can't find any order with that order number
                        LogRequiredFieldError(@record, $"{nameof(@record.OrderNumber)}", $"There is no order in ShipStation with {nameof(@record.OrderNumber)} '{@record.OrderNumber}'");
                    }
                }
            }

            if (string.IsNullOrEmpty(@record.CarrierCode))
            {
                LogRequiredFieldError(@record, nameof(@record.CarrierCode));
            }

            return @record.Messages.Count(m => m.Type != MessageTypeEnum.Info) == 0; // Pass only if there are no errors and warnings
        }

        /// <inheritdoc />
        protected override PageImportResult<ShipOrder> ProcessPage(System.Collections.Generic.List<ShipOrder> records)
        {
            ShipOrder shippedOrder = records[0];
            var pageResult = new PageImportResult<ShipOrder>();
            var markOrderAsShippedResponse = Client.Orders.MarkOrderAsShipped(shippedOrder);
            // OrderNumber is overwritten with the number the API returns for the order it marked.
            shippedOrder.OrderNumber = markOrderAsShippedResponse.OrderNumber;
            pageResult.SuccessfulImports.Add(shippedOrder);

            return pageResult;
        }
    }
}
