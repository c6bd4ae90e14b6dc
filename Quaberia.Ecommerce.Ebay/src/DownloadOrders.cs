/*
 * Exports completed seller orders to an output file, either filtered by modification time or as a
 * single order by ID. After a successful run it advances DownloadFrom, so the next run starts
 * where this one ended. RunInternal builds one GetOrders request with the modification window
 * capped at 30 days. GetOrders fetches a page, drops orders created before DownloadDate, and
 * replaces each transaction's item with a full GetItem result. It recurses while eBay reports more
 * orders, reusing the same request. Run-wide state lives in fields that RunInternal resets and
 * each recursive call updates: the log, progress, the total, count, skipped, and the newest
 * modification time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.Ebay
{
    [Serializable]
    [Task("Export Orders", "Workflow")]
    [HelpLink("ebay/export-orders.html")]
    public class DownloadOrders : EbayBase
    {
        /// <summary>
        /// Backing field for PageSize. The setter only stores positive values.
        /// </summary>
        private int _pageSize;

        private ILog _log;

        private IProgress _progress;

        /// <summary>
        /// Start of the UTC window. GetOrders raises it to the latest checkout modification time
        /// among kept orders, and on success it becomes the next DownloadFrom.
        /// </summary>
        private DateTime _workingDownloadFrom;

        /// <summary>
        /// Order total reported by eBay. The value -1 means no page has been read yet, so only the
        /// first page sets it. It is a float so that count / total divides as floating point.
        /// </summary>
        private float total;

        /// <summary>
        /// Orders examined on all pages, whether kept or skipped. It drives the progress
        /// percentage.
        /// </summary>
        private int count;

        /// <summary>
        /// Number of orders dropped because they were created before DownloadDate.
        /// </summary>
        private int skipped;

        [Category("Ebay Settings")]
        [DisplayName("Output File")]
        [Description("Enter a filename or variable to output the orders to e.g. c:\\orders.xml")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Compared with each order's creation time, while DownloadFrom bounds the modification
        /// time. An old order modified recently is therefore fetched but dropped.
        /// </summary>
        [Category("Ebay Settings")]
        [DisplayName("Export Start Date")]
        [Description("The initial date to start exporting orders from. Orders placed before this date won't be exported even if they are modified")]
        public DateTime DownloadDate { get; set; }

        /// <summary>
        /// Overwritten at the end of every successful, uncancelled run, so this setting also acts
        /// as the resume point.
        /// </summary>
        [Category("Ebay Settings")]
        [DisplayName("Export From Date")]
        [Description("The date to export new/modified data from e.g. 2011-01-01 00:00:00")]
        public DateTime DownloadFrom { get; set; }

        /// <summary>
        /// When this is non-empty, the request carries only the ID and no status, role or date
        /// filters.
        /// </summary>
        [Category("Ebay Settings")]
        [DisplayName("Order ID")]
        [Description("The ID of a specific order to download, all other filters will be ignored.")]
        public QuaberiaObject OrderID { get; set; }

        [Category("Ebay Settings")]
        [DisplayName("Include Item Specifics")]
        [Description("If some of the items that you sell list items with item specifics that you require access to, set this field to true. Also set to true to expose MPN identifier.")]
        public bool IncludeItemSpecifics { get; set; }

        [Category("Ebay Settings")]
        [DisplayName("Entries Per Page")]
        [Description("The number of records to be returned in each call from the eBay API.")]
        public int PageSize
        {
            get
            {
                return _pageSize;
            }
            set
            {
                if (value > 0)
                {
                    _pageSize = value;
                }
            }
        }

        public DownloadOrders()
            : base()
        {
            Name = "Export Orders";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("ebay_export_{0}.xml", "orders"));
            // Both dates default to the moment the task is created, so a new task only exports
            // orders created and modified after that.
            DownloadDate = DateTime.Now;
            DownloadFrom = DateTime.Now;
            // Starts as an empty static value, so the date filters apply until an ID is entered.
            OrderID = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            IncludeItemSpecifics = false;
            // Goes through the setter; 100 is positive and is stored.
            PageSize = 100;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            // DownloadFrom is treated as local time and converted to UTC, matching the UTC end of
            // the window and the UTC creation-time comparison.
            _workingDownloadFrom = TimeZoneInfo.ConvertTimeToUtc(DownloadFrom);
            DateTime DownloadTo = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now);
            _log = log;
            _progress = progress;

            // Tells GetOrders that the first page has not been seen yet, and resets the counters
            // from any earlier run.
            total = -1;
            count = 0;
            skipped = 0;

            try
            {
                // The file is opened before connecting, so a failure to open it skips every eBay
                // call.
                using (var outputFileStream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    if (Connect())
                    {
                        com.ebay.GetOrdersResponseType orderDownloadResponse;
                        using (com.ebay.eBayAPIInterfaceService service = EbayBase.GetAPIInterfaceService("GetOrders", _connection))
                        {
                            // A window of 30 days or more is cut to exactly 30 days after the
                            // start. For example, a start 45 days ago gives an end 15 days ago,
                            // and orders modified after that end are not requested in this run.
                            if ((DownloadTo - _workingDownloadFrom).Days >= 30)
                            {
                                DownloadTo = _workingDownloadFrom.AddDays(30);
                            }

                            com.ebay.GetOrdersRequestType request = new com.ebay.GetOrdersRequestType();
                            if (request.Pagination == null)
                            {
                                request.Pagination = new com.ebay.PaginationType();
                            }
                            request.Pagination.EntriesPerPage = PageSize;
                            request.Pagination.EntriesPerPageSpecified = true;
                            // Paging starts at page 1. GetOrders increments PageNumber on this
                            // same request object for each further page.
                            request.Pagination.PageNumberSpecified = true;
                            request.Pagination.PageNumber = 1;
                            // The chained assignment sets both the value and its Specified flag to
                            // true.
                            request.IncludeFinalValueFee = request.IncludeFinalValueFeeSpecified = true;
                            request.Version = "1211";

                            // The order ID setting is read by casting it to string. A null or
                            // empty ID takes the filtered path.
                            if (!string.IsNullOrEmpty((string)OrderID))
                            {
                                request.OrderIDArray = new string[] { (string)OrderID };
                            }
                            else
                            {
                                // Asks only for completed orders, in the seller role, whose
                                // modification time falls within the window.
                                request.OrderStatus = com.ebay.OrderStatusCodeType.Completed;
                                request.OrderStatusSpecified = true;
                                request.OrderRole = com.ebay.TradingRoleCodeType.Seller;
                                request.OrderRoleSpecified = true;
                                request.ModTimeFrom = _workingDownloadFrom;
                                request.ModTimeFromSpecified = true;
                                request.ModTimeTo = DownloadTo;
                                request.ModTimeToSpecified = true;
                            }

                            // The is the level of detail we need to perform our function. Altering these values may result in errors.
                            request.DetailLevel = new com.ebay.DetailLevelCodeType[] { com.ebay.DetailLevelCodeType.ReturnAll };

                            // Returns one response whose order array holds the kept orders from
                            // every page.
                            orderDownloadResponse = GetOrders(service, request);

                            // This is eBay's reported total cast from the float, and it includes
                            // orders that were later skipped.
                            InCount = (int)total;
                        }
                        // The response is written even when the run was cancelled part way.
                        SerializeStreamHelper.Serialize(outputFileStream, orderDownloadResponse);
                        if (orderDownloadResponse.OrderArray != null && orderDownloadResponse.OrderArray.Order != null)
                        {
                            log.Info(string.Format("Exported a total of {0} orders", orderDownloadResponse.OrderArray.Order.Length));
                            // OutCount only counts orders that passed the creation-date filter.
                            OutCount = orderDownloadResponse.OrderArray.Order.Length;
                        }
                        if(skipped > 0)
                        {
                            log.Info(string.Format("Skipped a total of {0} orders that were created before {1}", skipped, DownloadDate));
                        }
                        if (!progress.Cancelled)
                        {
                            // The next run starts one second after the newest checkout
                            // modification time seen, converted back to local time because
                            // DownloadFrom holds local time. If no order moved it, this is one
                            // second after this run's start.
                            DownloadFrom = _workingDownloadFrom.ToLocalTime().AddSeconds(1);
                            LastResult = ResultCode.Success;
                        }
                        else
                        {
                            LastResult = ResultCode.Cancelled;
                        }
                        // The file reference is returned only when connecting succeeded. Otherwise
                        // result stays the empty object.
                        result = OutputFile.ToTaskReturnFile();
                    }
                    else
                    {
                        LastResult = ResultCode.ConnectionFailed;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Counts the exception as an error before marking the run as Fail.
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return result;
        }

        /// <summary>
        /// Fetches one page and takes the total from the first page. It logs eBay errors, filters
        /// and enriches this page's orders, and recurses while more orders remain. The later pages'
        /// orders are appended after this page's, so the outermost call returns all pages in order.
        /// </summary>
        private com.ebay.GetOrdersResponseType GetOrders(com.ebay.eBayAPIInterfaceService service, com.ebay.GetOrdersRequestType request)
        {
            com.ebay.GetOrdersResponseType response = service.GetOrders(request);

            // On cancellation the page is returned unfiltered and no further pages are fetched.
            if (_progress.Cancelled)
            {
                return response;
            }

            // The total is taken from the pagination entry count, else from the returned order
            // count, else set to 0. For example, with no pagination total and 40 returned orders,
            // total becomes 40.
            if (total == -1)
            {
                if (response.PaginationResult != null && response.PaginationResult.TotalNumberOfEntriesSpecified)
                {
                    total = response.PaginationResult.TotalNumberOfEntries;
                }
                if (total == -1 && response.ReturnedOrderCountActualSpecified)
                {
                    total = response.ReturnedOrderCountActual;
                }
                if (total == -1)
                {
                    total = 0;
                }
                _log.Info(string.Format("Processing a total of {0} orders", total));
                if (response.PaginationResult != null && response.PaginationResult.TotalNumberOfPagesSpecified)
                {
                    _log.Info(string.Format("Processing a total of {0} pages of orders", response.PaginationResult.TotalNumberOfPages));
                }
            }

            if (response.Errors != null && response.Errors.Length > 0)
            {
                // Each eBay error is logged as a warning together with its long message and error
                // code.
                LastResult = ResultCode.Fail;
                _log.Warning("eBay Transport Errors: ");
                foreach (com.ebay.ErrorType error in response.Errors)
                {
                    _log.Warning($"{error.LongMessage} (Code: {error.ErrorCode})");
                }
            }

            if (response.OrderArray != null && response.OrderArray.Order != null)
            {
                // DownloadDate is converted to UTC for comparison with order creation times.
                DateTime downloadFrom = TimeZoneInfo.ConvertTimeToUtc(DownloadDate);
                List<com.ebay.OrderType> processedOrders = new List<com.ebay.OrderType>();
                foreach (com.ebay.OrderType order in response.OrderArray.Order)
                {
                    // On cancellation the loop stops, and the orders not yet examined are left out
                    // of the array assigned below.
                    if (_progress.Cancelled)
                    {
                        break;
                    }
                    // skip any orders that are earlier than the start date,
                    // otherwise we will download an inordinate amount of orders every request
                    if (order.CreatedTime >= downloadFrom)
                    {
                        // make a GetItem call for each item, including item specifics when required
                        if(order.TransactionArray != null)
                        {
                            for(int i = 0; i < order.TransactionArray.Length; i++)
                            {
                                // Each transaction makes its own GetItem call. For example, a page
                                // of 100 orders with two transactions each makes 200 extra calls.
                                order.TransactionArray[i].Item = GetItem(order.TransactionArray[i].Item.ItemID, IncludeItemSpecifics);
                            }
                        }
                        processedOrders.Add(order);
                        // Keeps the newest checkout modification time among kept orders. Skipped
                        // orders never move it.
                        if (order.CheckoutStatus.LastModifiedTime > _workingDownloadFrom)
                        {
                            _workingDownloadFrom = order.CheckoutStatus.LastModifiedTime;
                        }
                    }
                    else
                    {
                        skipped++;
                    }
                    count++;
                    // Because total is a float, a count of 25 out of 100 gives 0.25 * 100 = 25
                    // percent.
                    _progress.Update(Convert.ToInt32((count / total) * 100));
                }
                // Only the kept orders remain in this page's array.
                response.OrderArray.Order = processedOrders.ToArray();
                processedOrders = null;
            }

            // HasMoreOrders is only read when its Specified flag is set.
            if (response.HasMoreOrdersSpecified && response.HasMoreOrders)
            {
                // The request is shared with the caller, so its page number keeps rising through
                // the recursion.
                request.Pagination.PageNumber++;
                _log.Info(string.Format("Processing page {0}", request.Pagination.PageNumber));
                // Each further page gets its own service client.
                com.ebay.GetOrdersResponseType additionalResponse = GetOrders(EbayBase.GetAPIInterfaceService("GetOrders", _connection), request);

                if(additionalResponse.OrderArray != null)
                {
                    // This page's kept orders come first, followed by the orders from all later
                    // pages.
                    List<com.ebay.OrderType> orders = new List<com.ebay.OrderType>(response.OrderArray.Order);
                    orders.AddRange(additionalResponse.OrderArray.Order);
                    response.OrderArray.Order = orders.ToArray();
                }
            }
            return response;
        }
    }
}
