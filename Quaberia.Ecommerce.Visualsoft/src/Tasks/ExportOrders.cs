/*
 * Exports Visualsoft web orders. Explicit OrderIds take precedence; they are parsed and fetched in
 * batches of PageSize. Otherwise OrderExportSettings.ExportType selects one of three modes:
 * not-notified orders for a channel, orders created in a date range, or orders updated within a
 * window of minutes, each fetched through GetPaginatedData. OrderExportSettings.ExportFrom is the
 * rolling start point and is overwritten after a run with the response time or the range end, so
 * the next run continues from there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Client;
using Quaberia.Ecommerce.Visualsoft.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    [Task("Export Orders", "Workflow")]
    [HelpLink("https://docs.workflow.example/workflow/documentation/visualsoft/export-orders.html")]
    public class ExportOrders : BaseVisualsoftExportTask<WebOrder>
    {
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine which records will be exported")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public OrderExportSettings OrderExportSettings { get; set; }
        [Category("Export Settings")]
        [DisplayName("Channel")]
        [Description("The channel to export orders from. Only applies when downloading not notified orders.")]
        public ChannelEnum Channel { get; set; }
        [Category("Export Settings")]
        [DisplayName("Order IDs")]
        [Description("Enter the IDs of orders to export. This will override the export settings.")]
        public QuaberiaObject OrderIds { get; set; }

        public ExportOrders() : base("orders")
        {
            Name = "Export Orders";

            Channel = ChannelEnum.All;
            OrderExportSettings = new OrderExportSettings();
            OrderIds = new QuaberiaObject();
        }

        protected override List<WebOrder> GetRecords()
        {
            VisualsoftResponse<WebOrderList> Response = null;

            DateTime? ExportFrom = OrderExportSettings.ExportFrom;

            if (OrderIds.HasValue)
            {
                List<int> Ids = ParseIds();
                if (Ids.Count > 0)
                {
                    int Start = 0;
                    while (Start < Ids.Count)
                    {
                        // Sends batches of PageSize IDs; for example, 120 IDs with PageSize 50
                        // give requests of 50, 50 and 20, and progress reports 41, 83 and 100
                        // after each.
                        List<int> Batch = Ids.Skip(Start).Take(PageSize).ToList();

                        var Result = Client.GetOrdersById(Batch);

                        // The first response becomes the accumulator and later WEB_ORDERS are
                        // appended to it, so its DateTime is that of the first batch.
                        if (Response == null)
                        {
                            Response = Result;
                        }
                        else
                        {
                            Response.Result.WEB_ORDERS.AddRange(Result.Result.WEB_ORDERS);
                        }
                        Start += Batch.Count;
                        Parent.Progress.Update((int)((double)Start / (double)Ids.Count * 100));
                    }
                }
                else
                {
                    // When no ID parses, an empty order list is returned without calling the API.
                    Response = new VisualsoftResponse<WebOrderList> { Result = new WebOrderList { WEB_ORDERS = new List<WebOrder>() } };
                }
                // In this mode, and in the not-notified and updated modes, the saved start point
                // becomes the server time reported by the response.
                ExportFrom = Response.DateTime;
            }
            else if (OrderExportSettings.ExportType == OrderExportTypeEnum.NotNotified)
            {
                Response = GetPaginatedData((x, y) => Client.GetNewOrders(false, GetChannel(), x, y));
                ExportFrom = Response.DateTime;
            }
            else if (OrderExportSettings.ExportType == OrderExportTypeEnum.New)
            {
                // The range end is captured once and saved as the next run's start, so consecutive
                // runs leave no gap between their ranges.
                DateTime ExportTo = DateTime.Now;
                
                Response = GetPaginatedData((x, y) => Client.GetOrdersByDateRange(ExportFrom.Value, ExportTo, true, x, y));

                ExportFrom = ExportTo;
            }
            else
            {
                // Turns the time since ExportFrom into a window of minutes plus a 5-minute
                // overlap; for example, a start 60.5 minutes ago gives 60 + 5 = 65. ExportFrom
                // must have a value here, as it must in the date-range mode.
                int Mins = (int)(DateTime.Now.Subtract(ExportFrom.Value)).TotalMinutes + 5;

                Response = GetPaginatedData((x, y) => Client.GetUpdatedOrders(Mins, x, y));
                ExportFrom = Response.DateTime;
            }

            // A null ExportFrom keeps the value stored from the previous run.
            if (ExportFrom.HasValue)
            {
                // Remember when export was done
                OrderExportSettings.ExportFrom = ExportFrom.Value;
            }

            return Response.Result.WEB_ORDERS;
        }
        /// <summary>
        /// Accepts either a list value or a comma-separated string, dropping empty entries from the
        /// string. Other entries that don't parse are logged and skipped.
        /// </summary>
        private List<int> ParseIds()
        {
            List<string> idStrings;
            List<int> ids = new List<int>();
            if (OrderIds.Type == QuaberiaObjectType.ListValue)
            {
                idStrings = (List<string>)OrderIds;
            }
            else
            {
                idStrings = new List<string>();
                string singleId = (string)OrderIds;
                idStrings.AddRange(singleId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }

            foreach (var idString in idStrings)
            {
                int id;
                if (int.TryParse(idString, out id))
                {
                    ids.Add(id);
                }
                else
                {
                    Parent.Log.Error($"The ID '{idString}' specified in the Order IDs setting is not a valid integer.");
                }
            }
            return ids;
        }
        /// <summary>
        /// Maps some channel members to display strings with spaces or hyphens. Every other member,
        /// including All, is sent as its enum name.
        /// </summary>
        private string GetChannel()
        {
            switch (Channel)
            {
                case ChannelEnum.AmazonFulfilment:
                    return "Amazon Fulfilment";
                case ChannelEnum.AmazonMerchantFulfilled:
                    return "Amazon Merchant Fulfilled";
                case ChannelEnum.POQStudio:
                    return "POQ Studio";
                case ChannelEnum.Volo_eBayAUS:
                    return "Volo - eBay AUS";
                case ChannelEnum.Volo_eBayUSA:
                    return "Volo - eBay USA";
                case ChannelEnum.Volo_AmazonUK:
                    return "Volo - Amazon UK";
                case ChannelEnum.RetailDirect_eBay:
                    return "Retail Direct - eBay";
                default:
                    return Channel.ToString();
            }
        }
    }
}
