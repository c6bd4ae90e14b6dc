/*
 * Sets the status of existing Brightpearl orders. PerformLookups resolves both the order id and
 * the target status id on each OrderStatusUpdate. UploadRecord then sends the whole update as a
 * PUT to that order's status path. A missing order or missing orderStatus throws before any call
 * is made for the status. The constructor names the success and failure files that are passed to
 * the base task.
 */
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.Objects;
using System;

namespace Quaberia.SAAS.Brightpearl.Tasks
{
    [Task("Update Order Statuses", "Workflow")]
    [HelpLink("brightpearl/update-order-status.html")]
    public class UpdateOrderStatuses : BaseUploadTask<OrderStatusUpdate>
    {
        /// <summary>
        /// These are created from ApiClient in Initialize and set back to null in Deinitialize.
        /// </summary>
        private OrderLookupHelper _orderLookup;
        private OrderStatusLookupHelper _orderStatusLookup;

        public UpdateOrderStatuses()
            : base("brightpearl_update_order_statuses_success.xml", "brightpearl_update_order_statuses_fail.xml")
        {
            Name = "Update Order Statuses";
        }

        protected override void Initialize()
        {
            _orderLookup = new OrderLookupHelper(ApiClient);
            _orderStatusLookup = new OrderStatusLookupHelper(ApiClient);
        }

        protected override void Deinitialize()
        {
            _orderLookup = null;
            _orderStatusLookup = null;
        }

        protected override void PerformLookups(OrderStatusUpdate record)
        {
            if (record.order != null)
            {
                // An externalId is first mapped to an internal id through Truth, scoped to the
                // parent's Id. The mapping is a string, so it counts only if it parses as an int.
                // For example, "1042" sets id 1042, while a null or non-numeric result leaves the
                // id empty.
                if (!record.order.id.HasValue && !string.IsNullOrEmpty(record.order.externalId))
                {
                    string id = Truth.GetInternalId(record.order, record.order.externalId, Parent.Id);

                    int orderStatus;
                    if (int.TryParse(id, out orderStatus))
                    {
                        record.order.id = orderStatus;
                    }
                }

                // The order lookup runs only when the caller gave no id and none came from the
                // externalId mapping.
                if (!record.order.id.HasValue)
                {
                    record.order.id = _orderLookup.GetId(record.order, true);
                }
            }
            else
            {
                throw new Exception($"An order must be provided");
            }

            if (record.orderStatus != null)
            {
                // The status id is always resolved through the lookup, even if one was supplied.
                record.orderStatus.id = _orderStatusLookup.GetId(record.orderStatus, true);
            }
            else
            {
                throw new Exception($"An orderStatus must be provided");
            }
        }

        protected override void UploadRecord(OrderStatusUpdate record)
        {
            // The request path is built from the resolved order id, for example order/1042/status.
            ApiClient.Put(ServiceEnum.order, $"order/{record.order.id}/status", record);
        }

        protected override string GetFriendlyRecordIdentifier(OrderStatusUpdate record)
        {
            // The order reference is preferred, then the order id. If neither is available, the
            // base task's label is used.
            if (record.order != null)
            {
                if (!string.IsNullOrEmpty(record.order.reference))
                {
                    return $"order status update for order reference '{record.order.reference}'";
                }
                else if (record.order.id.HasValue)
                {
                    return $"order status update for order id {record.order.id}";
                }
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
