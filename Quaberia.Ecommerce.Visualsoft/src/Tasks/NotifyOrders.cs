/*
 * Workflow task that marks web orders as downloaded in Visualsoft. Orders that have an ORDER_ID
 * are collected and provisionally added to SuccessRecords, and orders without one fail at once.
 * All collected ids go to Client.MarkOrdersAsDownloaded in a single call. Any result other than
 * "Success" moves the provisional successes to FailRecords.
 */
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using TaskType = Quaberia.Core.Consts.TaskType;
using Quaberia.Ecommerce.Visualsoft.Interfaces;
using Quaberia.Ecommerce.Visualsoft.Objects;
using Error = Quaberia.Ecommerce.Visualsoft.Client.Error;
using Warning = Quaberia.Ecommerce.Visualsoft.Client.Warning;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    [Task("Notify Orders", TaskType.Workflow)]
    [HelpLink("https://help.example/workflow/documentation/visualsoft/notify-orders.html")]
    public class NotifyOrders : BaseVisualsoftImportTask<WebOrderList, WebOrder>
    {
        public NotifyOrders()
            : base("order_notifications")
        {
            Name = "Notify Orders";
        }

        protected override void ProcessRecords(List<WebOrder> records)
        {
            // Visualsoft status update accepts a list of id's at a time so we need to batch them up
            List<int> orderIds = new List<int>();
            foreach (WebOrder order in records)
            {
                // A missing ORDER and a missing ORDER_ID are handled the same way.
                if (order.ORDER != null && order.ORDER.ORDER_ID.HasValue)
                {
                    orderIds.Add(order.ORDER.ORDER_ID.Value);
                    // Added before the call is made; the result check below may move it to
                    // FailRecords.
                    SuccessRecords.Add(order);
                }
                else
                {
                    LogError(order, $"ORDER_ID is required to notify an order");
                    FailRecords.Add(order);
                }
            }

            // When no order has an id, no call is made and every record is already in FailRecords.
            if (orderIds.Count > 0)
            {
                var response = Client.MarkOrdersAsDownloaded(orderIds);

                // Assume total fail
                if (response.Result != "Success")
                {
                    // The comparison with "Success" is exact and case-sensitive.
                    FailRecords.AddRange(SuccessRecords);
                    SuccessRecords.Clear();
                }

                if (response.Warnings != null)
                {
                    foreach (Warning warning in response.Warnings)
                    {
                        Parent.Log.Warning(warning.Message);
                    }
                }

                // Errors from the response go to Parent.Log.Warning, as the warnings above do.
                if (response.Errors != null)
                {
                    foreach (Error error in response.Errors)
                    {
                        Parent.Log.Warning(error.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Gives "order 123"; without an order id, the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(WebOrder record)
        {
            if (record.ORDER != null && record.ORDER.ORDER_ID.HasValue)
            {
                return $"order {record.ORDER.ORDER_ID}";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
