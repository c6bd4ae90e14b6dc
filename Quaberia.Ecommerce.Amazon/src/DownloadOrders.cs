/*
 * Exports marketplace orders through the Amazon MWS Orders client into an XML file with an Orders
 * root, one Order element per order and nested address, money, payment and item elements. RunTask
 * picks one of two paths for each enabled channel. When Order IDs are set, it fetches those orders
 * in batches. Otherwise it pages through ListOrders, filtered by status, fulfillment channel and a
 * rolling last-updated window. Both paths pass every order to WriteOrder, which also moves the
 * per-channel working date held in _workingDownloadFrom forward. All API calls go through one
 * ThrottlingHelper created per run, and the rolling dates are written back to the settings only
 * when the list path finishes without an exception.
 */
using MarketplaceWebServiceOrders;
using MarketplaceWebServiceOrders.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Amazon.Helpers;
using Quaberia.Ecommerce.Amazon.Objects;

namespace Quaberia.Ecommerce.Amazon
{
    /// <summary>
    /// Downloads orders.
    /// </summary>
    [Serializable]
    [Task("Export Orders", "Workflow"), HelpLink("amazon-marketplace/export-orders.html")]
    public class DownloadOrders : OrdersBase
    {
        #region Private Member Declarations
        /// <summary>
        /// Set at the start of RunTask so that WriteOrder can report percentage progress without
        /// the object being passed down the call chain.
        /// </summary>
        private IProgress _progress;
        /// <summary>
        /// Created fresh in each RunTask with APICallDelay. Every request in this class goes
        /// through it: list, next-token, item and by-ID calls alike.
        /// </summary>
        private ThrottlingHelper _throttlingHelper;
        /// <summary>
        /// Copy of DownloadToSettings.DownloadToEnabled taken once per run. When true, GetOrders
        /// checks the to-date against the from-date and GetOrdersResponse adds LastUpdatedBefore to
        /// the first page request.
        /// </summary>
        private bool _downloadTo;
        /// <summary>
        /// UTC working copy of DownloadFromDates for the current run. WriteOrder raises each
        /// channel's date to the newest LastUpdateDate it sees, and RunTask copies the result back
        /// only after the list path has processed every channel.
        /// </summary>
        private DateSettings _workingDownloadFrom;
        #endregion

        #region Constructors
        /// <summary>
        /// Base constructor.
        /// </summary>
        public DownloadOrders() : base("export_orders")
        {
            Name = "Export Orders";
            // Default status is Shipped, which GetOrderStatus turns into the single status string
            // sent with ListOrders.
            OrderStatus = OrderStatusEnum.Shipped;
            FulfillmentChannel = FulfillmentChannelEnum.All;
            // The rolling from-date starts one minute before the task object is created, so a new
            // task's first list run only returns orders updated after that moment.
            DownloadFromDates = new DateSettings(DateTime.Now.AddMinutes(-1));
            DownloadToSettings = new DownloadToSettings();
            // An early fixed purchase-date floor, so WriteOrder accepts older orders until the
            // user sets Export Date.
            DownloadDate = new DateTime(1980, 1, 1);
            // RunTask takes the by-ID path only when OrderId.HasValue is true, so with this
            // default the rolling-date path is used.
            OrderId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// GetOrderStatus turns this into the status strings sent with ListOrders; Unshipped and
        /// PartiallyShipped both expand to the same pair of values. The by-ID path does not use it.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Order Status")]
        [Description("Choose the stage at which you want to download orders.")]
        public OrderStatusEnum OrderStatus { get; set; }
        /// <summary>
        /// All leaves the request's fulfillment channel list empty; AFN or MFN is sent as its enum
        /// name. Only the list path uses this value.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Fulfillment Channel")]
        [Description("Choose the fulfillment channel to download orders from. Choose AFN for FBA orders, MFN for non-FBA orders, or All for both.")]
        public FulfillmentChannelEnum FulfillmentChannel { get; set; }
        /// <summary>
        /// GetOrders converts this to UTC, and WriteOrder compares it with each order's
        /// PurchaseDate. Orders purchased earlier are not written, but their LastUpdateDate still
        /// moves the rolling from-date forward. The by-ID path passes its own fixed floor instead.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Date")]
        [Description("The initial date to export orders from. Orders placed before this won't export even if they are updated.")]
        public DateTime DownloadDate { get; set; }
        /// <summary>
        /// Upgrade only.
        /// </summary>
        [Browsable(false)]
        public DateTime DownloadFrom { get; set; }
        /// <summary>
        /// Holds one last-updated-after date per channel. RunTask works on a UTC copy and, when the
        /// list path succeeds, saves back the latest LastUpdateDate seen for each channel, so the
        /// next run starts from there.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export From")]
        [Description("The rolling dates to export data from.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public DateSettings DownloadFromDates { get; set; }
        /// <summary>
        /// When enabled, GetOrders throws if this date is earlier than a channel's from-date.
        /// Otherwise it is sent in UTC as LastUpdatedBefore on the first ListOrders page.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export To")]
        [Description("Optionally export records up to a certain date.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public DownloadToSettings DownloadToSettings { get; set; }
        /// <summary>
        /// A list value is used as it is, and a string value is split on commas. ParseOrderIds then
        /// trims each entry and drops any that do not match the order ID pattern.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Order IDs")]
        [Description("Optionally provide a specific order ID or list of order IDs to export data for.")]
        public QuaberiaObject OrderId { get; set; }
        #endregion

        #region Protected Methods
        /// <summary>
        /// This is the main method for the export orders task. It connects to the API server and creates
        /// output data based on the input from the task properties.
        /// </summary>
        /// <param name="progress">This is used to update the parent application on the progress of the task.</param>
        /// <param name="log">This is used to write messages to the parent application log.</param>
        /// <param name="input">The input data for the task.</param>
        /// <returns>The result of the call to the web server.</returns>
        protected override QuaberiaObject RunTask(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Send an initial update to the progress bar
            progress.Update(0);
            // Returned unchanged when the run fails, so a failed run yields this empty static
            // value instead of the output file.
            QuaberiaObject returnFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            _progress = progress;
            // Stored in the shared log field that the helper methods write their debug messages
            // to.
            _log = log;
            // Get the Throttling Helper instance
            _throttlingHelper = new ThrottlingHelper(APICallDelay);
            // Check if downloading to a specific date
            _downloadTo = DownloadToSettings.DownloadToEnabled;
            // Set up the XML
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = RunTime.DefaultEncoding;
            // With CloseOutput set, disposing the writer also closes outStream. The file is
            // therefore complete once the inner using block ends.
            settings.CloseOutput = true;
            try
            {
                // Any exception from opening the file, from the API calls or from the date check
                // in GetOrders lands in the catch below, which logs it and marks the run failed.
                using (System.IO.Stream outStream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    using (XmlWriter writer = XmlWriter.Create(outStream, settings))
                    {
                        // Write the export root element
                        writer.WriteStartElement("Orders");
                        string exportMessage = "Exporting from {0}";
                        // Get a copy of the download from dates - we only save
                        // the date back to the app if the job is a success.
                        _workingDownloadFrom = DownloadFromDates.ToUtc();
                        // Check if a specific set of order IDs have been specified
                        if (OrderId.HasValue)
                        {
                            // The IDs are parsed once and shared across channels. GetOrdersById
                            // removes each ID it writes, so later channels only ask for IDs that
                            // are still missing. InCount counts the valid IDs requested, not the
                            // orders found.
                            List<string> orderIds = ParseOrderIds();
                            InCount = orderIds.Count;
                            foreach (ChannelConnectionDetails connection in Channels.GetEnabledChannelConnectionDetails(_connection))
                            {
                                if (ShouldProcessChannel(connection.ServiceUrl))
                                {
                                    log.Info(String.Format(exportMessage, connection.FriendlyChannelName));
                                    MarketplaceWebServiceOrdersClient client = CreateClient(connection.Url, connection.AccessKey, connection.SecretKey);
                                    GetOrdersById(writer, client, connection.AuthToken, connection.ServiceUrl, orderIds);
                                    // Once every ID has been found on some channel, the remaining
                                    // channels are skipped. For example, if three IDs all come
                                    // back from the first channel, the loop ends there.
                                    if (orderIds.Count == 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (ChannelConnectionDetails connection in Channels.GetEnabledChannelConnectionDetails(_connection))
                            {
                                if (ShouldProcessChannel(connection.ServiceUrl))
                                {
                                    log.Info(String.Format(exportMessage, connection.FriendlyChannelName));
                                    MarketplaceWebServiceOrdersClient client = CreateClient(connection.Url, connection.AccessKey, connection.SecretKey);
                                    // The empty next token makes GetOrderList start with a
                                    // filtered ListOrders call for this channel instead of a
                                    // next-token call.
                                    GetOrders(writer, client, connection.AuthToken, string.Empty, connection.ServiceUrl);
                                }
                            }
                            // Save the working dates back to the app for rolling date exports.
                            DownloadFromDates = _workingDownloadFrom.ToLocalTime();
                            writer.WriteEndElement();
                        }
                        // OutCount rises only for orders WriteOrder actually wrote, so in the list
                        // path it can be lower than InCount when the purchase-date filter drops
                        // orders.
                        log.Debug($"{OutCount} orders saved to {OutputFile}", LogLevelEnum.Task);
                        returnFile = OutputFile.ToTaskReturnFile();
                        // Reached only after every channel has been written. An exception from any
                        // channel skips both this line and the date save above.
                        LastResult = ResultCode.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged rather than rethrown, so RunTask still completes the
                // progress report and returns returnFile.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            // Runs after both success and failure, because the catch does not rethrow.
            progress.Complete();
            return returnFile;
        }

        /// <summary>
        /// Fetches the given IDs for one channel with GetOrder in batches of at most 50 and
        /// collects every returned order. It then writes the orders and removes each written ID
        /// from the caller's shared list.
        /// </summary>
        private void GetOrdersById(XmlWriter writer, MarketplaceWebServiceOrdersClient client, string token, ServiceUrl channel, List<string> orderIds)
        {
            int maxIds = 50;
            // Ceiling division: 120 IDs give 120 / 50 = 2 with remainder 20, so there are 3
            // requests for batches of 50, 50 and 20. Zero IDs give zero requests.
            int requests = orderIds.Count / maxIds;
            if (orderIds.Count % maxIds > 0) { requests++; }
            List<MarketplaceWebServiceOrders.Model.Order> orders = new List<Order>();
            for (int i = 0; i < requests; i++)
            {
                List<string> ids = orderIds.Skip(i * maxIds).Take(maxIds).ToList();
                GetOrderRequest request = new GetOrderRequest();
                request.AmazonOrderId = ids;
                request.MWSAuthToken = token;
                request.SellerId = _connection.GetSellerId(channel);
                GetOrderResponse response = _throttlingHelper.SendRequest(r => client.GetOrder(r), request, Parent.Log);
                // A null response or an empty order list is skipped, so a batch with no matches on
                // this channel adds nothing.
                if (response != null && response.GetOrderResult.Orders.Count > 0)
                {
                    orders.AddRange(response.GetOrderResult.Orders);
                }
            }

            int currentRecord = 0;
            float totalRecords = orders.Count;

            _log.Debug($"Processing {totalRecords} order(s)", LogLevelEnum.Task);
            // Write the orders
            foreach (Order order in orders)
            {
                currentRecord++;
                // The fixed epoch date passed as the floor lets orders requested by ID through
                // regardless of Export Date.
                WriteOrder(client, writer, order, new DateTime(1970, 1, 1), currentRecord, totalRecords, channel);
                // IDs are removed by AmazonOrderId after the order is written. IDs this channel
                // did not return stay in the list for the next channel.
                orderIds.Remove(order.AmazonOrderId);
            }
        }

        /// <summary>
        /// Call the Amazon API and query for orders that match the relevant criteria.
        /// </summary>
        /// <param name="writer">An <see cref="XmlWriter"/> instance to use for writing data to the output file.</param>
        /// <param name="client">The Amazon API client.</param>
        /// <param name="token">The authorisation token for the API.</param>
        /// <param name="nextToken">FOR INTERNAL USE ONLY. Used to track repeat calls to the API.</param>
        private void GetOrders(XmlWriter writer, MarketplaceWebServiceOrdersClient client, string token, string nextToken, ServiceUrl channel)
        {
            // Export Date is converted to UTC and becomes the purchase-date floor in WriteOrder.
            // ConvertTimeToUtc treats a value of unspecified kind as local time.
            DateTime workingDate = TimeZoneInfo.ConvertTimeToUtc(DownloadDate);
            if (_downloadTo)
            {
                // Ticks are compared with the channel's current working from-date. Throwing here
                // aborts the whole run through RunTask's catch, including channels not yet
                // processed, and leaves the saved dates unchanged.
                if (DownloadToSettings.DownloadToDate.Ticks < _workingDownloadFrom.GetDate(channel).Ticks)
                {
                    throw new Exception($"Your download to date must be after your download from date for Amazon {channel}.");
                }
            }
            // Every page for this channel is collected before anything is written, so the whole
            // result set for the channel is held in memory at once.
            List<Order> orders = GetOrderList(client, token, nextToken, channel);
            if (orders.Count > 0)
            {
                float totalRecords = orders.Count;
                int currentRecord = 0;
                _log.Debug($"Processing {totalRecords} order(s)", LogLevelEnum.Task);
                // Write the orders
                foreach (Order order in orders)
                {
                    currentRecord++;
                    // In this path InCount counts every order returned, including those WriteOrder
                    // then skips by purchase date.
                    InCount++;
                    WriteOrder(client, writer, order, workingDate, currentRecord, totalRecords, channel);
                }
            }
        }

        /// <summary>
        /// Used to format and write the order to the output file.
        /// </summary>
        /// <param name="client">The Amazon API client.</param>
        /// <param name="writer">An <see cref="XmlWriter"/> instance to use for writing data to the output file.</param>
        /// <param name="order">An order object returned by the Amazon API.</param>
        /// <param name="workingDate">The date to filter the output records against.</param>
        /// <param name="count">The number of the order being processed.</param>
        /// <param name="total">The total number of orders to process.</param>
        private void WriteOrder(MarketplaceWebServiceOrdersClient client, XmlWriter writer, Order order, DateTime workingDate, int count, float total, ServiceUrl channel)
        {
            // Only orders purchased on or after workingDate are written. The others still update
            // the from-date and the progress below.
            if (order.PurchaseDate >= workingDate)
            {
                writer.WriteStartElement("Order");
                writer.WriteAttributeString("AmazonOrderId", order.AmazonOrderId);
                writer.WriteAttributeString("SellerOrderId", order.SellerOrderId);
                writer.WriteAttributeString("MarketplaceId", order.MarketplaceId);
                writer.WriteAttributeString("BuyerEmail", order.BuyerEmail);
                writer.WriteAttributeString("BuyerName", order.BuyerName);
                writer.WriteAttributeString("OrderType", order.OrderType);
                writer.WriteAttributeString("OrderStatus", order.OrderStatus);
                writer.WriteAttributeString("FulfillmentChannel", order.FulfillmentChannel);
                writer.WriteAttributeString("SalesChannel", order.SalesChannel);
                writer.WriteAttributeString("OrderChannel", order.OrderChannel);
                writer.WriteAttributeString("ShipServiceLevel", order.ShipServiceLevel);
                writer.WriteAttributeString("ShipmentServiceLevelCategory", order.ShipmentServiceLevelCategory);
                writer.WriteAttributeString("ShippedByAmazonTFM", order.ShippedByAmazonTFM.ToString());
                writer.WriteAttributeString("CbaDisplayableShippingLabel", order.CbaDisplayableShippingLabel);
                writer.WriteAttributeString("TFMShipmentStatus", order.TFMShipmentStatus);
                writer.WriteAttributeString("PurchaseDate", order.PurchaseDate.ToString());
                writer.WriteAttributeString("LastUpdateDate", order.LastUpdateDate.ToString());
                writer.WriteAttributeString("EarliestShipDate", order.EarliestShipDate.ToString());
                writer.WriteAttributeString("LatestShipDate", order.LatestShipDate.ToString());
                writer.WriteAttributeString("EarliestDeliveryDate", order.EarliestDeliveryDate.ToString());
                writer.WriteAttributeString("LatestDeliveryDate", order.LatestDeliveryDate.ToString());
                writer.WriteAttributeString("NumberOfItemsShipped", order.NumberOfItemsShipped.ToString());
                writer.WriteAttributeString("NumberOfItemsUnshipped", order.NumberOfItemsUnshipped.ToString());
                writer.WriteAttributeString("PaymentMethod", order.PaymentMethod);
                writer.WriteAttributeString("IsBusinessOrder", order.IsBusinessOrder.ToString());
                writer.WriteAttributeString("PurchaseOrderNumber", order.PurchaseOrderNumber);
                writer.WriteAttributeString("IsPrime", order.IsPrime.ToString());
                writer.WriteAttributeString("IsPremiumOrder", order.IsPremiumOrder.ToString());
                writer.WriteAttributeString("PromiseResponseDueDate", order.PromiseResponseDueDate.ToString());
                writer.WriteAttributeString("IsEstimatedShipDateSet", order.IsEstimatedShipDateSet.ToString());
                // Child elements come after all the attributes, because XmlWriter accepts
                // attributes for Order only before its first child element starts.
                GetShippingAddress(writer, order);
                GetMoneyValue(writer, order.OrderTotal, "OrderTotal");
                // The wrapper and each inner element both use the name PaymentExecutionDetails.
                // Each inner element carries a PaymentMethod attribute and a Payment money
                // element.
                if (order.PaymentExecutionDetail != null)
                {
                    writer.WriteStartElement("PaymentExecutionDetails");
                    foreach (PaymentExecutionDetailItem details in order.PaymentExecutionDetail)
                    {
                        writer.WriteStartElement("PaymentExecutionDetails");
                        writer.WriteAttributeString("PaymentMethod", details.PaymentMethod);
                        GetMoneyValue(writer, details.Payment, "Payment");
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                if (order.PaymentMethodDetails != null)
                {
                    writer.WriteStartElement("PaymentMethodDetails");
                    foreach (string method in order.PaymentMethodDetails)
                    {
                        writer.WriteStartElement("PaymentMethodDetail");
                        writer.WriteAttributeString("Name", method);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                // Write order items
                writer.WriteStartElement("OrderItems");
                // Items are fetched with a separate paged ListOrderItems call for each written
                // order, using the channel's auth token from the connection, and are written
                // inside OrderItems.
                GetOrderItems(writer, client, _connection.GetAuthToken(channel), order.AmazonOrderId, string.Empty, channel);
                writer.WriteEndElement();
                writer.WriteEndElement();
                // Flushing after each order pushes it to the file as it is completed rather than
                // only when the writer is disposed.
                writer.Flush();
                OutCount++;
            }
            // High-water mark: the channel's working date moves to the newest LastUpdateDate seen,
            // whether or not the order was written. For example, from 10:00 with orders updated at
            // 10:05 then 10:02, the date ends at 10:05.
            if (order.LastUpdateDate > _workingDownloadFrom.GetDate(channel))
            {
                _workingDownloadFrom.SetDate(channel, order.LastUpdateDate);
            }
            // Percentage within the current batch. Order 1 of 3 gives 1 / 3 * 100 = 33.3, which
            // converts to 33. Because total is a float, the division is not truncated to zero.
            _progress.Update(Convert.ToInt32(count / total * 100));
        }

        /// <summary>
        /// Always writes one ShippingAddress element with the same eleven attributes. With no
        /// address all of them are empty; otherwise each null field becomes an empty string.
        /// </summary>
        private void GetShippingAddress(XmlWriter writer, Order order)
        {
            writer.WriteStartElement("ShippingAddress");
            if (order.ShippingAddress == null)
            {
                writer.WriteAttributeString("Name", string.Empty);
                writer.WriteAttributeString("AddressLine1", string.Empty);
                writer.WriteAttributeString("AddressLine2", string.Empty);
                writer.WriteAttributeString("AddressLine3", string.Empty);
                writer.WriteAttributeString("City", string.Empty);
                writer.WriteAttributeString("County", string.Empty);
                writer.WriteAttributeString("District", string.Empty);
                writer.WriteAttributeString("StateOrRegion", string.Empty);
                writer.WriteAttributeString("PostalCode", string.Empty);
                writer.WriteAttributeString("CountryCode", string.Empty);
                writer.WriteAttributeString("Phone", string.Empty);
            }
            else
            {
                writer.WriteAttributeString("Name", order.ShippingAddress.Name ?? string.Empty);
                writer.WriteAttributeString("AddressLine1", order.ShippingAddress.AddressLine1 ?? string.Empty);
                writer.WriteAttributeString("AddressLine2", order.ShippingAddress.AddressLine2 ?? string.Empty);
                writer.WriteAttributeString("AddressLine3", order.ShippingAddress.AddressLine3 ?? string.Empty);
                writer.WriteAttributeString("City", order.ShippingAddress.City ?? string.Empty);
                writer.WriteAttributeString("County", order.ShippingAddress.County ?? string.Empty);
                writer.WriteAttributeString("District", order.ShippingAddress.District ?? string.Empty);
                writer.WriteAttributeString("StateOrRegion", order.ShippingAddress.StateOrRegion ?? string.Empty);
                writer.WriteAttributeString("PostalCode", order.ShippingAddress.PostalCode ?? string.Empty);
                writer.WriteAttributeString("CountryCode", order.ShippingAddress.CountryCode ?? string.Empty);
                writer.WriteAttributeString("Phone", order.ShippingAddress.Phone ?? string.Empty);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one OrderItem element for each item across all pages. With no items, the caller's
        /// OrderItems element stays empty. All eight money elements are always written, and
        /// PromotionIds appears only when the item's list is not null.
        /// </summary>
        private void GetOrderItems(XmlWriter writer, MarketplaceWebServiceOrdersClient client, string token, string orderId, string nextToken, ServiceUrl channel)
        {
            List<OrderItem> items = GetOrderItemList(client, token, orderId, nextToken, channel);
            if (items.Count > 0)
            {
                foreach (OrderItem item in items)
                {
                    writer.WriteStartElement("OrderItem");
                    writer.WriteAttributeString("OrderItemId", item.OrderItemId ?? string.Empty);
                    writer.WriteAttributeString("ASIN", item.ASIN ?? string.Empty);
                    writer.WriteAttributeString("SellerSKU", item.SellerSKU ?? string.Empty);
                    writer.WriteAttributeString("Title", item.Title ?? string.Empty);
                    writer.WriteAttributeString("QuantityOrdered", item.QuantityOrdered.ToString());
                    writer.WriteAttributeString("QuantityShipped", item.QuantityShipped.ToString());
                    writer.WriteAttributeString("GiftMessageText", item.GiftMessageText ?? string.Empty);
                    GetMoneyValue(writer, item.ItemPrice, "ItemPrice");
                    GetMoneyValue(writer, item.ShippingPrice, "ShippingPrice");
                    GetMoneyValue(writer, item.GiftWrapPrice, "GiftWrapPrice");
                    GetMoneyValue(writer, item.ItemTax, "ItemTax");
                    GetMoneyValue(writer, item.ShippingTax, "ShippingTax");
                    GetMoneyValue(writer, item.GiftWrapTax, "GiftWrapTax");
                    GetMoneyValue(writer, item.ShippingDiscount, "ShippingDiscount");
                    GetMoneyValue(writer, item.PromotionDiscount, "PromotionDiscount");
                    if (item.PromotionIds != null)
                    {
                        writer.WriteStartElement("PromotionIds");
                        foreach (string promotionId in item.PromotionIds)
                        {
                            writer.WriteElementString("PromotionId", promotionId);
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes a money element that always has both attributes. A missing Money object or
        /// missing amount gives Amount "0", and a missing currency gives an empty CurrencyCode.
        /// </summary>
        private void GetMoneyValue(XmlWriter writer, Money money, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (money == null)
            {
                writer.WriteAttributeString("CurrencyCode", string.Empty);
                writer.WriteAttributeString("Amount", "0");
            }
            else
            {
                writer.WriteAttributeString("CurrencyCode", money.CurrencyCode ?? string.Empty);
                writer.WriteAttributeString("Amount", money.Amount ?? "0");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Values are the enum names. For example, PartiallyShipped gives "Unshipped" and
        /// "PartiallyShipped", and Shipped gives only "Shipped".
        /// </summary>
        private List<string> GetOrderStatus()
        {
            List<string> statuses = new List<string>();
            switch (OrderStatus)
            {
                case OrderStatusEnum.Unshipped:
                case OrderStatusEnum.PartiallyShipped:
                    statuses.Add(OrderStatusEnum.Unshipped.ToString());
                    statuses.Add(OrderStatusEnum.PartiallyShipped.ToString());
                    break;
                default:
                    statuses.Add(OrderStatus.ToString());
                    break;
            }
            return statuses;
        }

        /// <summary>
        /// All yields an empty list; AFN yields a list holding only "AFN".
        /// </summary>
        private List<string> GetFulfillmentChannel()
        {
            List<string> channels = new List<string>();
            if (FulfillmentChannel != FulfillmentChannelEnum.All)
            {
                channels.Add(FulfillmentChannel.ToString());
            }
            return channels;
        }

        private List<string> ParseOrderIds()
        {
            List<string> ids;
            if (OrderId.Type == QuaberiaObjectType.ListValue)
            {
                ids = (List<string>)OrderId;
            }
            else
            {
                string id = (string)OrderId;
                ids = new List<string>();
                // RemoveEmptyEntries drops the empty pieces from doubled or trailing commas, so
                // "a,,b," gives two entries. Pieces holding only spaces remain here, are trimmed
                // to empty below and are then rejected by the pattern.
                ids.AddRange(id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
            // The pattern is anchored only at the end, so a trimmed value matches when it ends
            // with digit groups of three, seven and seven separated by hyphens.
            Regex r = new Regex(@"\d{3}-\d{7}-\d{7}$");
            int current = 0;
            // The index advances only when an entry is kept, because RemoveAt shifts the next
            // entry into the current slot.
            while (current < ids.Count)
            {
                ids[current] = ids[current].Trim();
                if (!r.IsMatch(ids[current]))
                {
                    Parent.Log.Error($"The value '{ids[current]}' specified in the Order IDs setting is not valid for an Amazon order ID. It will be ignored.");
                    ids.RemoveAt(current);
                }
                else
                {
                    current++;
                }
            }
            return ids;
        }

        /// <summary>
        /// Gets an <see cref="Order"/> object from the responses. If a NextToken value is returned, this calls itself again recursively.
        /// </summary>
        /// <param name="client">The Amazon API client.</param>
        /// <param name="token">The authorisation token for the API.</param>
        /// <param name="nextToken">FOR INTERNAL USE ONLY. Used to track repeat calls to the API.</param>
        private List<Order> GetOrderList(MarketplaceWebServiceOrdersClient client, string token, string nextToken, ServiceUrl channel)
        {
            // An empty token means the first page, fetched with the filtered ListOrders call;
            // later pages use ListOrdersByNextToken. The method recurses once per returned
            // NextToken and appends each page after the previous one. A missing first response
            // ends paging with an empty list.
            List<Order> orders = new List<Order>();
            if (String.IsNullOrEmpty(nextToken))
            {
                ListOrdersResponse response = GetOrdersResponse(client, channel);
                if (response != null && response.IsSetListOrdersResult())
                {
                    ListOrdersResult result = response.ListOrdersResult;
                    nextToken = result.NextToken ?? string.Empty;
                    if (result.IsSetOrders())
                    {
                        orders = result.Orders;
                    }
                }
            }
            else
            {
                ListOrdersByNextTokenResponse response = GetOrdersTokenResponse(client, token, nextToken, channel);
                if (response != null && response.IsSetListOrdersByNextTokenResult())
                {
                    ListOrdersByNextTokenResult result = response.ListOrdersByNextTokenResult;
                    nextToken = result.NextToken ?? string.Empty;
                    if (result.IsSetOrders())
                    {
                        orders = result.Orders;
                    }
                }
            }
            _log.Debug($"Downloaded {orders.Count} order{(orders.Count != 1 ? "s" : string.Empty)}", LogLevelEnum.Task);
            if (!String.IsNullOrEmpty(nextToken))
            {
                _log.Debug($"Downloading next page of orders", LogLevelEnum.Task);
                List<Order> nextOrders = GetOrderList(client, token, nextToken, channel);
                if (nextOrders.Count > 0)
                {
                    orders.AddRange(nextOrders);
                }
            }
            return orders;
        }

        /// <summary>
        /// Gets a response for the ListOrders API call.
        /// </summary>
        /// <param name="client">The Amazon API client.</param>
        private ListOrdersResponse GetOrdersResponse(MarketplaceWebServiceOrdersClient client, ServiceUrl channel)
        {
            // Filters: one marketplace ID, the statuses from GetOrderStatus, the fulfillment
            // channels from GetFulfillmentChannel, and the channel's working from-date, which is
            // already in UTC.
            ListOrdersRequest request = new ListOrdersRequest
            {
                SellerId = _connection.GetSellerId(channel),
                MarketplaceId = new List<string> { _connection.GetMarketplaceId(channel) },
                MWSAuthToken = _connection.GetAuthToken(channel),
                OrderStatus = GetOrderStatus(),
                FulfillmentChannel = GetFulfillmentChannel(),
                LastUpdatedAfter = _workingDownloadFrom.GetDate(channel)
            };
            // The upper bound is added only to this first page request. Next-token requests carry
            // just the seller ID, token and auth token.
            if (_downloadTo)
            {
                request.LastUpdatedBefore = TimeZoneInfo.ConvertTimeToUtc(DownloadToSettings.DownloadToDate);
            }
            return _throttlingHelper.SendRequest(r => client.ListOrders(r), request, Parent.Log);
        }

        /// <summary>
        /// Gets a response for the ListOrdersByNextToken API call.
        /// </summary>
        /// <param name="client">The Amazon API client.</param>
        private ListOrdersByNextTokenResponse GetOrdersTokenResponse(MarketplaceWebServiceOrdersClient client, string token, string nextToken, ServiceUrl channel)
        {
            // Only the first ListOrders request carries filters; follow-up pages are identified by
            // the token alone.
            ListOrdersByNextTokenRequest request = new ListOrdersByNextTokenRequest
            {
                SellerId = _connection.GetSellerId(channel),
                NextToken = nextToken,
                MWSAuthToken = token
            };
            return _throttlingHelper.SendRequest(r => client.ListOrdersByNextToken(r), request, Parent.Log);
        }

        /// <summary>
        /// Gets an <see cref="OrderItem"/> object from the responses. If a NextToken value is returned, this calls itself again recursively.
        /// </summary>
        /// <param name="client">The Amazon API client.</param>
        /// <param name="token">The authorisation token for the API.</param>
        /// <param name="nextToken">FOR INTERNAL USE ONLY. Used to track repeat calls to the API.</param>
        private List<OrderItem> GetOrderItemList(MarketplaceWebServiceOrdersClient client, string token, string orderId, string nextToken, ServiceUrl channel)
        {
            // Same paging pattern as GetOrderList, for one order. orderId is used only by the
            // first request, and later pages are identified by their token.
            List<OrderItem> orders = new List<OrderItem>();
            if (String.IsNullOrEmpty(nextToken))
            {
                ListOrderItemsResponse response = GetOrderItemsResponse(client, token, orderId, channel);
                if (response != null && response.IsSetListOrderItemsResult())
                {
                    ListOrderItemsResult result = response.ListOrderItemsResult;
                    nextToken = result.NextToken ?? string.Empty;
                    if (result.IsSetOrderItems())
                    {
                        orders = result.OrderItems;
                    }
                }
            }
            else
            {
                ListOrderItemsByNextTokenResponse response = GetOrderItemsTokenResponse(client, token, nextToken, channel);
                if (response != null && response.IsSetListOrderItemsByNextTokenResult())
                {
                    ListOrderItemsByNextTokenResult result = response.ListOrderItemsByNextTokenResult;
                    nextToken = result.NextToken ?? string.Empty;
                    if (result.IsSetOrderItems())
                    {
                        orders = result.OrderItems;
                    }
                }
            }
            _log.Debug($"Downloaded {orders.Count} order item{(orders.Count != 1 ? "s" : string.Empty)}", LogLevelEnum.Task);
            if (!String.IsNullOrEmpty(nextToken))
            {
                _log.Debug($"Downloading next page of order items", LogLevelEnum.Task);
                List<OrderItem> nextOrders = GetOrderItemList(client, token, orderId, nextToken, channel);
                if (nextOrders.Count > 0)
                {
                    orders.AddRange(nextOrders);
                }
            }
            return orders;
        }

        /// <summary>
        /// Gets a response for the ListOrderItems API call.
        /// </summary>
        /// <param name="client">The Amazon API client.</param>
        private ListOrderItemsResponse GetOrderItemsResponse(MarketplaceWebServiceOrdersClient client, string token, string orderId, ServiceUrl channel)
        {
            // Request for the first page of items for one order.
            ListOrderItemsRequest request = new ListOrderItemsRequest
            {
                SellerId = _connection.GetSellerId(channel),
                AmazonOrderId = orderId,
                MWSAuthToken = token
            };
            return _throttlingHelper.SendRequest(r => client.ListOrderItems(r), request, Parent.Log);
        }

        /// <summary>
        /// Gets a response for the ListOrderItemsByNextToken API call.
        /// </summary>
        /// <param name="client">The Amazon API client.</param>
        private ListOrderItemsByNextTokenResponse GetOrderItemsTokenResponse(MarketplaceWebServiceOrdersClient client, string token, string nextToken, ServiceUrl channel)
        {
            // Request for a later page of items; the next token alone identifies the order and the
            // page.
            ListOrderItemsByNextTokenRequest request = new ListOrderItemsByNextTokenRequest
            {
                SellerId = _connection.GetSellerId(channel),
                NextToken = nextToken,
                MWSAuthToken = token
            };
            return _throttlingHelper.SendRequest(r => client.ListOrderItemsByNextToken(r), request, Parent.Log);
        }
        #endregion

        public override void Upgrade(Version serializedVersion)
        {
            // Settings saved before 1.5.27 take DownloadFrom from LastRan. serializedVersion is
            // then raised, so the following check compares against 1.5.27.
            Version version = new Version("1.5.27");
            if (ShouldUpgrade(serializedVersion, version))
            {
                DownloadFrom = LastRan;
                serializedVersion = version;
            }
            version = new Version("2.11.0");
            if (ShouldUpgrade(serializedVersion, version))
            {
                // The single legacy date becomes the starting point for the per-channel
                // DateSettings used by the rolling export.
                DownloadFromDates = new DateSettings(DownloadFrom);
            }
            // The base upgrade receives the possibly raised version, not the original one.
            base.Upgrade(serializedVersion);
        }
    }
}
