/*
 * Imports order-line status changes. Each record is checked for an order line ID and a concrete
 * status, then posted to the endpoint for that status with a body holding only the line ID.
 * Failures are returned as error strings, which the base import task logs before routing the
 * record to the fail file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.DDTrackPlus.API.Model;
using Quaberia.SAAS.DDTrackPlus.API.Model.Orders;
using Quaberia.SAAS.DDTrackPlus.Enums;
using Quaberia.SAAS.DDTrackPlus.Model;
using RestSharp;


namespace Quaberia.SAAS.DDTrackPlus.Tasks
{
    [HelpLink("import-order-status-updates.html")]
    [Task("Import Order Status Updates", "Workflow")]
    public class ImportOrderStatusUpdates : BaseDDTrackPlusImportTask<OrderStatusUpdate>
    {
        /// <summary>
        /// The ctor of the ImportOrderStatusUpdates class
        /// </summary>
        public ImportOrderStatusUpdates() : base("order_status_updates")
        {
            Name = "Import Order Status Updates";
        }

        /// <summary>
        /// Falls back to OrderLineID before the index-based name, so log messages point at the
        /// order line when no external ID is given.
        /// </summary>
        protected override string GetFriendlyIdentifier(OrderStatusUpdate record, int index)
        {
            string prefix = record.ExternalID;

            if (!string.IsNullOrEmpty(prefix))
                return prefix;

            if (!string.IsNullOrEmpty(record.OrderLineID))
                return record.OrderLineID;

            return $"{TypeName.ToLower()} at index {index}";
        }

        protected override bool ProcessRecord(OrderStatusUpdate record, int index, out List<string> errors)
        {
            errors = new List<string>();

            if (string.IsNullOrEmpty(record.OrderLineID))
            {
                errors.Add("You must provide the OrderLineID.");
            }

            // All is rejected because only Pending, Processing and Despatched are accepted as
            // values.
            if (!record.Status.HasValue)
            {
                errors.Add("You must provide the Status. The options are Pending, Processing and Despatched.");
            }
            else if (record.Status == OrderStatus.All)
            {
                errors.Add("You have provided an invalid Status. The options are Pending, Processing and Despatched.");
            }

            // Validation errors are gathered together, so a record missing both fields reports
            // both, and no request is sent.
            if (!errors.Any())
            {
                // Create the POST request
                var request = new RestRequest
                {
                    Method = Method.Post
                };

                //Add the Order Line Record(s)
                request.AddJsonBody<OrderStatusUpdates>(record);

                // Set the resource according to status
                string baseUrl = Connection.Environment == EnvironmentType.Sandbox ? "demo/" : "";
                // Pending and Processing have their own endpoints; every other validated status,
                // including Despatched, goes to the despatched endpoint.
                switch (record.Status)
                {
                    case OrderStatus.Pending:
                        baseUrl += "SetOrderToPending";
                        break;

                    case OrderStatus.Processing:
                        baseUrl += "SetOrderToProcessing";
                        break;

                    default:
                        baseUrl += "SetOrderToDespatched";
                        break;
                }

                request.Resource = baseUrl;

                // Send the request and capture the response
                var response = Client.Execute<DDTrackPlusListResponse<OrderStatusesUpdated>>(request);

                // Client.Execute already throws for statuses other than 200, 201, 302 and 404, and
                // the base loop catches and logs that against the record. This branch handles the
                // three non-200 codes it lets through.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    // We did not receive a response so log the issue and continue to the next order
                    if (response != null && !string.IsNullOrEmpty(response.Content))
                    {
                        errors.Add("The response from DD Track+ could not be parsed.\n\n" + response.Content);
                    }
                    else
                    {
                        errors.Add("The response from DD Track+ could not be parsed.");
                    }
                }
            }

            return !errors.Any();
        }
    }
}
