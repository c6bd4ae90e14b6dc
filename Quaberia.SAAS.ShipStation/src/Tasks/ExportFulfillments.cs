/*
 * Exports fulfillments selected by order id, by order number, by creation date, or all of them,
 * optionally with the matching order attached. It keeps a watermark of the latest creation date
 * seen. Initialise loads the watermark from ExportSettings converted to PST, GetPage advances it
 * on each page, and Deinitialise writes it back in local time only when the run succeeded. As a
 * result, a later New run starts after the last exported fulfillment.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Helpers;
using Quaberia.SAAS.ShipStation.Model;
using Quaberia.SAAS.ShipStation.Objects;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    ///     Exports new or all fulfillments from your ShipStation account.
    /// </summary>
    [Task("Export Fulfillments", "Workflow"), HelpLink("https://docs.example/workflow/documentation/shipstation/export-fulfillments.html")]

    public class ExportFulfillments : BasePaginatedExportTask<Fulfillment>
    {
        #region Form Controls

        [Category("Export Settings"), DisplayName("Records to Export"),
        Description("Used to determine whether new, modified or all records will be exported."),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportNewAllSettings ExportSettings { get; set; }

        /// <summary>
        /// When set, Order IDs take precedence over Order Numbers and over the date settings.
        /// </summary>
        [Category("Export Settings"), DisplayName("Order IDs"),
        Description("Enter a list of order IDs (comma separated) to export data relating to specific orders. This will override the Export Settings and Custom Date Range.")]
        public QuaberiaObject OrderIds { get; set; }

        [Category("Export Settings"), DisplayName("Order Numbers"),
        Description("Enter a list of order numbers (comma separated) to export data relating to specific orders. This will override the Export Settings and Custom Date Range.")]
        public QuaberiaObject OrderNumbers { get; set; }

        [Category("Export Settings"), DisplayName("Export Order"),
        Description("Set to true to include the order in the export.")]
        public bool ExportOrders { get; set; }

        #endregion

        /// <summary>
        /// Held in PST between Initialise and Deinitialise.
        /// </summary>
        private DateTime _workingCreatedDate;

        public ExportFulfillments() : base("fulfillments")
        {
            Name = "Export Fulfillments";
            ExportSettings = new ExportNewAllSettings();

            OrderIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OrderNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportOrders = false;
        }

        protected override void Initialise()
        {
            // Store the original values in case the task fails, so it can be run again without reinterpreting the date.
            _workingCreatedDate = DateHelper.LocalTimeToPst(ExportSettings.DateTimeCreated);
        }

        protected override void Deinitialise()
        {
            // Store the new values for next time if the task was succesful.
            if (LastResult.Success())
            {
                ExportSettings.DateTimeCreated = DateHelper.PstToLocalTime(_workingCreatedDate);
            }
        }

        internal override ApiPagedResponse<Fulfillment> GetPage(int page)
        {
            FulfillmentPagedResponse results = null;

            // The id and number paths ignore page and fetch every page for every parameter up
            // front. The merged response reports one page, so the paginated export loop stops
            // after this call.
            if (OrderIds.HasValue)
            {
                results = GetAllPagesForEachParameter<Fulfillment, int, FulfillmentPagedResponse>(
                (orderId, pageNo) =>
                {
                    return Client.Fulfillments.ListFulfillments(pageNo, PageSize, orderId: orderId);
                },
                ParseListOfInts(OrderIds, "Order IDs"));
            }
            else if (OrderNumbers.HasValue)
            {
                results = GetAllPagesForEachParameter<Fulfillment, string, FulfillmentPagedResponse>(
                (orderNumber, pageNo) =>
                {
                    return Client.Fulfillments.ListFulfillments(pageNo, PageSize, orderNumber: orderNumber);
                },
                ParseListOfStrings(OrderNumbers));
            }
            else
            {
                // The start date is read from ExportSettings on every page, not from the moving
                // watermark, so all pages of one run use the same start date.
                if (ExportSettings.ExportType == ExportNewAllEnum.New)
                {
                    // New ones 
                    var createDate = DateHelper.LocalTimeToPst(ExportSettings.DateTimeCreated);
                    results = Client.Fulfillments.ListFulfillments(page, PageSize, createDateStart: createDate);
                }
                else
                {
                    results = Client.Fulfillments.ListFulfillments(page, PageSize);
                }
            }

            // Get the orders, if requested.
            if (ExportOrders)
            {
                // This makes one GetOrder call per fulfillment that has an OrderId; the others are
                // left without an order.
                foreach (var fulfillment in results.Results.Where(f => f.OrderId.HasValue))
                {
                    fulfillment.Order = Client.Orders.GetOrder(fulfillment.OrderId.Value);
                }
            }

            // Track the latest created date.
            var maxCreatedDate = results.Results.Max(o => o.CreateDate);
            // Example: if the newest fulfillment on the page was created at 10:00:00, the
            // watermark becomes 10:00:01, so the next New run starts after it.
            if (maxCreatedDate.HasValue && maxCreatedDate.Value > _workingCreatedDate)
            {
                _workingCreatedDate = maxCreatedDate.Value.AddSeconds(1);
            }

            return results;
        }
    }
}
