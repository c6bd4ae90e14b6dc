/*
 * Exports orders from the remote order service into an OrderList for a filterable export base
 * class. With no order id set, it sends one search per date range from GetRequestDateRanges,
 * carrying the brand, the status filter, an optional take and the dates; when ExportAll is set it
 * sends only the first request. With an order id set, it fetches each comma-separated id on its
 * own. Afterwards, a single returned record that carries API faults aborts the run. If
 * ExportOrderDetail is set, each order then gets a second call for its detail, and faults from
 * that call are recorded on the order instead of failing the run.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.CloudCommercePro.TypeConverters;
using System.ComponentModel;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    /// <summary>
    /// Settings below show in the settings grid through the Category, DisplayName and Description
    /// constants.
    /// </summary>
    [Serializable]
    [Task(Consts.Tasks.ExportOrders, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportOrders)]
    public class ExportOrders : CloudCommerceProBaseFilterableExport<Order, OrderList>
    {
        [Category(Consts.Categories.CloudCommerceProSettings)]
        [DisplayName(Consts.Settings.CustomerType)]
        [Description(Consts.Settings.CustomerTypeDescription)]
        public apiCustomerType CustomerType { get; set; }

        [Category(Consts.Categories.CloudCommerceProSettings)]
        [DisplayName(Consts.Settings.ExportOrderDetail)]
        [Description(Consts.Settings.ExportOrderDetailDescription)]
        public bool ExportOrderDetail { get; set; }

        /// <summary>
        /// When this has a value, the date search is skipped entirely and the orders are fetched
        /// one id at a time.
        /// </summary>
        [Category(Consts.Categories.CloudCommerceProSettings)]
        [DisplayName(Consts.Settings.OrderId)]
        [Description(Consts.Settings.OrderIdDescription)]
        public QuaberiaObject OrderId { get; set; }

        /// <summary>
        /// Defaults to an empty list, which is sent as an empty status array. ListConverter shows
        /// only the count in the grid.
        /// </summary>
        [Category(Consts.Categories.CloudCommerceProSettings)]
        [DisplayName(Consts.Settings.OrderStatus)]
        [Description(Consts.Settings.OrderStatusDescription)]
        [TypeConverter(typeof(ListConverter<CustomerOrderStatusType>))]
        public List<CustomerOrderStatusType> OrderStatus { get; set; }

        /// <summary>
        /// A null Take leaves the query's Take unset; the constructor defaults it to 500.
        /// </summary>
        [Category(Consts.Categories.CloudCommerceProSettings)]
        [DisplayName(Consts.Settings.Take)]
        [Description(Consts.Settings.TakeDescription)]
        public int? Take { get; set; }

        public ExportOrders() : base("orders")
        {
            CustomerType = apiCustomerType.TradeAndRetail;
            ExportOrderDetail = false;
            Name = Consts.Tasks.ExportOrders;
            OrderId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OrderStatus = new List<CustomerOrderStatusType>();
            Take = 500;
        }

        protected override OrderList CloudCommerceProExport()
        {
            var client = new CloudCommerceProOrdersClient(Consts.Api.OrderServiceEndpointConfigurationName, CloudCommerceProConnection.Environment, DebugLoggingEnabled);
            var result = new OrderList();

            if (!OrderId.HasValue)
            {
                // The ranges cover ExportDate up to GetExportEndDate; each Item1/Item2 pair
                // becomes one request.
                var dates = GetRequestDateRanges(ExportDate, GetExportEndDate());

                foreach (var date in dates)
                {
                    var query = new ApiOrderQuery();
                    query.BrandID = CloudCommerceProConnection.BrandID.Value;
                    query.CustomerOrderStatusTypes = OrderStatus.ToArray();

                    // With ExportAll, no dates are put on the query, and the break below stops the
                    // loop after the first range, so one unbounded search is made.
                    if (!ExportAll)
                    {
                        query.StartDate = date.Item1;
                        query.EndDate = date.Item2;
                    }

                    if (Take.HasValue)
                    {
                        query.Take = Take.Value;
                    }

                    var request = new RequestObjectOfApiOrderQuery();          
                    request.BrandID = CloudCommerceProConnection.BrandID.Value;
                    request.Content = query;
                    request.SecurityHash = CloudCommerceProConnection.SecurityHash;

                    var response = client.Search(request);

                    // Throws on any error message except one exact case: level 888 together with
                    // the message "Operation Failed", which is let through so the loop continues.
                    // For example, level 888 with "Timeout" throws "888 - Timeout".
                    if (!string.IsNullOrEmpty(response.ErrorMessage) && (response.ErrorLevel != 888 || !response.ErrorMessage.Equals("Operation Failed")))
                    {
                        throw new Exception(string.Format(Consts.Logging.Error.StringFormatError, response.ErrorLevel, response.ErrorMessage));
                    }

                    // A response with no content or no orders adds nothing.
                    if (response?.Content?.orders != null)
                    {
                        result.AddRange(response.Content.orders);
                    }

                    if (ExportAll)
                    {
                        break;
                    }
                }
            }
            else
            {
                var orderIdItems = (string)OrderId;

                // For example, "123, 456" splits into "123" and " 456", and GetSpecificOrder trims
                // each part. An empty part, such as the one after a trailing comma, fails to parse
                // and is logged and skipped.
                if (orderIdItems.Contains(","))
                {
                    var items = orderIdItems.Split(',');

                    foreach (var item in items)
                    {
                        Order order = new Order();
                        if (GetSpecificOrder(client, item, out order))
                        {
                            result.Add(order);
                        }
                    }
                }
                else
                {
                    Order order = new Order();
                    if (GetSpecificOrder(client, orderIdItems, out order))
                    {
                        result.Add(order);
                    }
                }
            }

            // The check applies only when exactly one record came back. With two or more records,
            // faults on them do not stop the export here.
            if (result.Count == 1 && result[0].ApiFaults != null && result[0].ApiFaults.Count > 0)
            {
                throw new Exception(string.Format(Consts.Logging.Error.APIFault, result[0].ApiFaults[0].ErrorCode, result[0].ApiFaults[0].ErrorCodeType, result[0].ApiFaults[0].Detail));
            }

            if (ExportOrderDetail)
            {
                foreach (var order in result)
                {
                    // Cancelling stops the detail calls but still returns every order fetched so
                    // far; later orders come back without detail.
                    if (Progress.Cancelled)
                    {
                        LastResult = ResultCode.Cancelled;
                        break;
                    }

                    var orderDetailRequest = new RequestObjectOfInt32();
                    orderDetailRequest.BrandID = CloudCommerceProConnection.BrandID.Value;
                    orderDetailRequest.Content = order.ID;
                    orderDetailRequest.SecurityHash = CloudCommerceProConnection.SecurityHash;

                    var orderDetailResponse = client.getOrderDetailsById(orderDetailRequest);

                    // Faults from the detail call are attached to the order and logged, not
                    // thrown, so the remaining orders still get their detail.
                    if (orderDetailResponse.Errors != null && orderDetailResponse.Errors.Count() > 0)
                    {
                        order.ApiFaults = (ApiFaultList)orderDetailResponse.Errors;

                        foreach (var fault in order.ApiFaults)
                        {
                            Log.Error(string.Format(Consts.Logging.Error.RecordApiFault, order.ID, fault.Message));
                        }
                    }

                    if (!string.IsNullOrEmpty(orderDetailResponse.ErrorMessage))
                    {
                        order.Error = new Objects.Error(orderDetailResponse.ErrorLevel, orderDetailResponse.ErrorMessage);
                        Log.Error(string.Format(Consts.Logging.Error.RecordError, order.ID, order.Error.ToString()));
                    }

                    // The content is assigned even when errors were recorded above.
                    order.OrderDetail = orderDetailResponse.Content;
                }
            }

            return result;
        }

        protected override DateTime CloudCommerceProRecordDateTime(Order record)
        {
            // TryParse uses the current culture. The 1970 fallback keeps the returned date below
            // any real one.
            if (DateTime.TryParse(record.OrderReceivedDate, out DateTime result))
            {
                return result;
            }

            Log.Warning(Consts.Logging.Error.InvalidDateValue);

            return new DateTime(1970, 1, 1); // return a date in the past so we don't accidentally update the export date
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "orders";
        }

        protected override string InternalId(Order record)
        {
            // The order's integer ID as a string serves as the record's id.
            return record.ID.ToString();
        }

        /// <summary>
        /// Returns true with the order from getOrderById. On a non-integer id or an error message,
        /// it logs the problem and returns false with order set to null.
        /// </summary>
        private bool GetSpecificOrder(CloudCommerceProOrdersClient client, string orderId, out Order order)
        {
            order = null;

            if (int.TryParse(orderId.Trim(), out int result))
            {
                var request = new RequestObjectOfInt32();
                request.BrandID = CloudCommerceProConnection.BrandID.Value;
                request.Content = result;
                request.SecurityHash = CloudCommerceProConnection.SecurityHash;

                var response = client.getOrderById(request);

                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    Log.Error(string.Format("Failed to retrieve order '{0}': {1}", orderId, response.ErrorMessage));
                    return false;
                }

                order = (Order)response.Content;
                return true;
            }
            else
            {
                Log.Error($"Could not return order id '{orderId}' as it is not a valid integer");
            }

            return false;
        }
    }
}
