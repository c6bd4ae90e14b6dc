/*
 * Wraps the order endpoints of the shared ApiClient: bulk create or update, fetch one order, list
 * orders with filters, and mark an order as shipped. Write methods serialize their argument with
 * Client.Serialize and pass it as the POST body. Read methods either build the path from an id or
 * collect query parameters. Each method returns what CallApi deserializes, and HTTP failures
 * surface as the ApiException thrown there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;
using System.Web;
using RestSharp;

namespace Quaberia.SAAS.ShipStation.Api
{
    public class OrdersApi : BaseApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrdersApi"/> class
        /// using ApiClient
        /// </summary>
        /// <param name="apiClient"></param>
        internal OrdersApi(ApiClient apiClient)
            : base(apiClient) { }

        /// <summary>
        /// Creates or updates a page of orders
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        internal ApiCreateResponse<OrderCreateResponse> CreateOrders(IEnumerable<Order> page)
        {
            this.Client.Log.Debug("Entering method CreateOrders");
            var path = "orders/createorders";
            // Serialize drops null properties, so unset order fields are left out of the JSON
            // instead of being sent as null.
            string postBody = this.Client.Serialize(page);

            // Query parameters are null because everything travels in the body; the reply is read
            // as HasErrors plus one OrderCreateResponse per order, each carrying its own Success
            // and ErrorMessage.
            return this.Client.CallApi<ApiCreateResponse<OrderCreateResponse>>(path, Method.Post, null, postBody);
        }

        /// <summary>
        /// Gets a single order
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal Order GetOrder(int id)
        {
            // The id is placed in the path itself, e.g. id 42 requests orders/42.
            return this.Client.CallApi<Order>($"orders/{id}", Method.Get);
        }

        internal OrderPagedResponse ListOrders(
            int page,
            int pageSize,
            OrderStatusEnum? orderStatus = null,
            int? storeId = null,
            string orderNumber = null,
            DateTime? createDateStart = null,
            DateTime? createDateEnd = null,
            DateTime? modifyDateStart = null,
            DateTime? modifyDateEnd = null,
            DateTime? orderDateStart = null,
            DateTime? orderDateEnd = null,
            DateTime? paymentDateStart = null,
            DateTime? paymentDateEnd = null
            )
        {
            // page and pageSize are always sent; every other filter is added only when supplied,
            // so a call with just paging lists orders unfiltered.
            var queryParams = new Dictionary<string, string>()
            {
                { "page", page.ToString() },
                { "pageSize", pageSize.ToString() },
            };

            if (orderStatus.HasValue)
            {
                // orderStatus is sent as the enum member name produced by ToString.
                queryParams.Add("orderStatus", orderStatus.ToString());
            }
            if (storeId.HasValue)
            {
                queryParams.Add("storeId", storeId.ToString());
            }
            if (!String.IsNullOrEmpty(orderNumber))
            {
                queryParams.Add("orderNumber", orderNumber);
            }
            if (createDateStart.HasValue)
            {
                // All date bounds use the invariant yyyy-MM-dd HH:mm:ss form, independent of the
                // thread culture, and each start or end bound is optional on its own.
                queryParams.Add("createDateStart", createDateStart.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            if (createDateEnd.HasValue)
            {
                queryParams.Add("createDateEnd", createDateEnd.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            if (modifyDateStart.HasValue)
            {
                queryParams.Add("modifyDateStart", modifyDateStart.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            if (modifyDateEnd.HasValue)
            {
                queryParams.Add("modifyDateEnd", modifyDateEnd.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            if (orderDateStart.HasValue)
            {
                queryParams.Add("orderDateStart", orderDateStart.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            if (orderDateEnd.HasValue)
            {
                queryParams.Add("orderDateEnd", orderDateEnd.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            if (paymentDateStart.HasValue)
            {
                queryParams.Add("paymentDateStart", paymentDateStart.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            if (paymentDateEnd.HasValue)
            {
                queryParams.Add("paymentDateEnd", paymentDateEnd.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }

            return this.Client.CallApi<OrderPagedResponse>("orders", Method.Get, queryParams);
        }

        internal MarkOrderAsShippedResponse MarkOrderAsShipped(ShipOrder shipOrder)
        {
            var path = "orders/markasshipped";
            // Serialized the same way as CreateOrders, with null properties omitted.
            string postBody = this.Client.Serialize(shipOrder);
            return this.Client.CallApi<MarkOrderAsShippedResponse>(path, Method.Post, null, postBody);
        }
    }
}
