using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// Represents the customers API.
    /// </summary>
    public class CustomerApi : BaseApi
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="CustomerApi"/> class.
        /// </summary>
        /// <param name="apiClient">The API client.</param>
        public CustomerApi(ShopifyRestApiClient apiClient) : base(apiClient) { }

        /// <summary>
        /// Retrieves a list of customers that match a search query.
        /// </summary>
        /// <param name="limit">The maximum number of results to show (default: 50, maximum: 250).</param>
        /// <param name="query">Text to search for in the shop’s customer data.
        /// lastname:Smith - Returns customers with the last name Smith
        /// email:(address) - Returns customers who have given your Shopify store that email address
        /// lastname:Smith email:(address) - Returns customers with the last name Smith who have given your shop that email address
        /// The search is case-insensitive and only has to match the beginning of your search term. This means that a customer with the first name Jonathan will be returned by a search for the term Jo.
        /// </param>
        /// <param name="order">Set the field and direction by which to order results. Two possible fields are: last_order_date or order_count.
        /// The values passed to this parameter must include the direction of sorting.
        /// For example, to sort by last_order_date in an ascending order, the orders values should be set to, last_order_date asc.
        /// </param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns></returns>
        public CustomerListResponse SearchCustomers(int? limit = null, string query = null, string order = null, IEnumerable<string> fields = null)
        {
            // Parameters are only added when the caller supplies a value, so a call with no
            // arguments sends a bare request and the server's own defaults apply.
            var parameters = new List<Parameter>();

            if (limit.HasValue)
            {
                // The limit is passed through unchecked; a value outside the range the server
                // accepts is left for the server to reject.
                parameters.Add(new QueryParameter("limit", limit.Value.ToString()));
            }

            // Both null and empty strings are skipped, so an empty query cannot be sent to ask for
            // an explicit empty search.
            if (!String.IsNullOrEmpty(query))
            {
                parameters.Add(new QueryParameter("query", query));
            }

            if (!String.IsNullOrEmpty(order))
            {
                parameters.Add(new QueryParameter("order", order));
            }

            // Count() enumerates the sequence, and String.Join enumerates it again, so a lazy or
            // one-shot sequence is walked twice.
            if ((fields != null) && (fields.Count() > 0))
            {
                // Field names are joined as given, with no trimming or removal of duplicates. For
                // example, ["id", "email"] becomes "id,email".
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            // The path is relative and resolved against the client's base address.
            return ApiClient.Get<CustomerListResponse>("customers/search.json", parameters);
        }

        /// <summary>
        /// Retrieves a specified customer.
        /// </summary>
        /// <param name="customerId">The ID for the customer.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of fields names.</param>
        /// <returns>Returns an extended customer object when the shop belongs to a Shopify Plus subscription, otherwise returns a regular customer object.</returns>
        public CustomerResponse GetCustomer(long customerId, IEnumerable<string> fields = null)
        {
            var parameters = new List<Parameter>();

            // A null or empty field list leaves the parameter off, which returns the full record
            // rather than an empty one.
            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            return ApiClient.Get<CustomerResponse>($"customers/{customerId}.json", parameters);
        }

        /// <summary>
        /// Retrieves a list of customers.
        /// The list can be filtered with the importance of customers such as the creation of customers
        /// Or the edit day of customers.
        /// </summary>
        /// <param name="limit">The maximum number of results to show (default: 50, maximum: 250).</param>
        /// <param name="createdAtMin">The show customers starting from the date the customer was created.</param>
        /// <param name="updatedAtMin">The show customers starting from the date the customer information was updated.</param>
        /// <param name="sinceId">Restrict results to after the specified ID.</param>
        /// <param name="ids">Retrieve only specific customers by their IDs. Use a comma-separated list to get multiple customers.</param>
        /// <param name="fields">Show only certain fields, specified by a comma-separated list of field names.</param>
        /// <returns>A list of customers.</returns>
        public CustomerListResponse GetCustomers(int? limit = null, DateTime? createdAtMin = null, DateTime? updatedAtMin = null, long? sinceId = null, IEnumerable<long> ids = null, IEnumerable<string> fields = null)
        {
            var parameters = new List<Parameter>();

            if (limit.HasValue)
            {
                parameters.Add(new QueryParameter("limit", limit.Value.ToString()));
            }

            if (createdAtMin.HasValue)
            {
                // The value is converted to UTC before formatting, so the literal Z marks the
                // intended instant.
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (sinceId.HasValue)
            {
                parameters.Add(new QueryParameter("since_id", sinceId.Value.ToString()));
            }

            // Fields are added before ids here. Only the parameter names matter to the query, not
            // their order.
            if ((fields != null) && (fields.Count() > 0))
            {
                parameters.Add(new QueryParameter("fields", String.Join(",", fields)));
            }

            if ((ids != null) && (ids.Count() > 0))
            {
                // Ids are joined in the order given. For example, [12, 34] becomes "12,34".
                parameters.Add(new QueryParameter("ids", String.Join(",", ids)));
            }

            return ApiClient.Get<CustomerListResponse>("customers.json", parameters);
        }

        /// <summary>
        /// Retrieves a count of all customers belonging to a shop.
        /// </summary>
        /// <param name="createdAtMin">Count only customers that were created after the specified date/time.</param>
        /// <param name="updatedAtMin">Count only customers that were updated after the specified date/time.</param>
        /// <param name="sinceId">Count only customers after the specified ID.</param>
        /// <returns>A count of all customers.</returns>
        public CountResponse GetCustomerCount(DateTime? createdAtMin = null, DateTime? updatedAtMin = null, long? sinceId = null)
        {
            // The count endpoint takes no limit or ids, so only the date and since_id filters are
            // forwarded.
            var parameters = new List<Parameter>();

            if (createdAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("created_at_min", createdAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)));
            }

            if (sinceId.HasValue)
            {
                parameters.Add(new QueryParameter("since_id", sinceId.Value.ToString()));
            }

            return ApiClient.Get<CountResponse>("customers/count.json", parameters);
        }

        /// <summary>
        /// Creates a new customer.
        /// </summary>
        /// <param name="customer">The customer to create.</param>
        /// <returns></returns>
        public CustomerResponse CreateCustomer(Customer customer)
        {
            // The customer is wrapped in the response type because the request body and the
            // response share the same envelope with a single customer property.
            var request = new CustomerResponse
            {
                Customer = customer
            };

            return ApiClient.Post<CustomerResponse, CustomerResponse>("customers.json", request);
        }

        /// <summary>
        /// Updates an existing customer.
        /// </summary>
        /// <param name="customerId">The ID for the customer.</param>
        /// <param name="customer">The customer to update.</param>
        /// <returns></returns>
        public CustomerResponse UpdateCustomer(long customerId, Customer customer)
        {
            // The id in the path picks the record to update. Any id inside the customer object is
            // sent as it stands in the body.
            var request = new CustomerResponse
            {
                Customer = customer
            };

            return ApiClient.Put<CustomerResponse, CustomerResponse>($"customers/{customerId}.json", request);
        }

        /// <summary>
        /// Gets a list of addresses associated with a customer.
        /// </summary>
        /// <param name="customerId">The ID for the customer.</param>
        /// <returns>A list of customer addresses.</returns>
        public CustomerAddressListResponse GetCustomerAddresses(long customerId)
        {
            // No parameters are sent, so only what the server returns by default comes back.
            return ApiClient.Get<CustomerAddressListResponse>($"customers/{customerId}/addresses.json");
        }
    }
}
