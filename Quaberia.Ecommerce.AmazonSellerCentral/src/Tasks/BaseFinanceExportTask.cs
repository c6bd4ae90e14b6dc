/*
 * Exports Amazon financial events for either a list of order IDs or a rolling date range, collects
 * them into Records through the subclass's ProcessFinancialEvents, and writes them as one XML
 * document. Subclasses add to Records and raise the highest posted date, which is passed by
 * reference. When a run is not cancelled, that date becomes the next DownloadFrom, so the next run
 * starts where this one ended. A sandbox connection replaces the inputs with fixed values and
 * stops paging after one call. Any exception is logged and sets Fail, and an empty object is
 * returned instead of the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Api;
using Quaberia.Ecommerce.AmazonSellerCentral.Extensions;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    public abstract class BaseFinanceExportTask<T> : BaseAmazonSellerCentralTask where T : new()
    {
        #region Properties

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Output File")]
        [System.ComponentModel.Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export From")]
        [System.ComponentModel.Description("The rolling date to export data from.")]
        public DateTime DownloadFrom { get; set; }

        /// <summary>
        /// Held in seconds and clamped to 0–600 by the setter, e.g. 900 is stored as 600 and -5 as
        /// 0.
        /// </summary>
        private short _exportToBuffer;
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export To Buffer")]
        [System.ComponentModel.Description("The number of additional seconds to subtract from the end date. Adjust this setting to prevent errors concerning an invalid end date, to compensate for the clock on this machine being too fast. The maximum value is 600 seconds (10 mins).")]
        public short ExportToBuffer
        {
            get
            {
                return _exportToBuffer;
            }
            set
            {
                if (value < 0) _exportToBuffer = 0;
                else if (value > 600) _exportToBuffer = 600;
                else _exportToBuffer = value;
            }
        }

        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Order IDs")]
        [System.ComponentModel.Description("Optionally provide a specific order ID or list of order IDs to export.")]
        public QuaberiaObject OrderIds { get; set; }

        /// <summary>
        /// Replaced by a new T at the start of every run and written to the file once at the end.
        /// </summary>
        protected T Records { get; private set; }

        #endregion Properties

        #region Fields

        private AmazonSellerCentralClient _client;

        #endregion Fields

        #region Constructor

        public BaseFinanceExportTask(string dataType) : base()
        {
            DownloadFrom = DateTime.Today;
            ExportToBuffer = 0;
            OrderIds = new QuaberiaObject();
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("amazon_seller_central_export_{0}.xml", dataType));
        }

        #endregion Constructor

        #region Methods

        protected override QuaberiaObject RunAmazonSellerCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject();
            Records = new T();
            // Starts at DownloadFrom in UTC; ProcessFinancialEvents only raises it as it sees
            // later posted dates.
            var highestModifiedDate = DownloadFrom.ToUniversalTime();

            try
            {
                using (var outputFileStream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    // The range ends two minutes before now, minus the buffer, e.g. at 12:00:00
                    // UTC with a buffer of 30 it ends at 11:57:30.
                    var now = DateTime.UtcNow.AddMinutes(-2);
                    var downloadTo = now.AddSeconds(ExportToBuffer * -1);
                    string nextToken = null;
                    List<string> orderIds = null;
                    // Held as a double so the progress percentage below avoids integer division.
                    double numberOfRecords = 0;
                    var recordCount = 0;

                    if (OrderIds.HasValue)
                    {
                        // In sandbox the given IDs are ignored and one fixed ID is used; otherwise
                        // invalid IDs are dropped and counted as errors by ToAmazonOrderIdList.
                        orderIds = Connection.UseSandbox ? new List<string>() { "485-734-5434857" } : ToAmazonOrderIdList(OrderIds);
                        recordCount = orderIds.Count;
                    }

                    foreach (var region in Marketplaces.GetEnabledRegions())
                    {
                        _client = new AmazonSellerCentralClient(Connection, region) { SaveAPIDataToFile = DebugLoggingEnabled };

                        if (orderIds != null)
                        {
                            // The same list is walked for each region. An ID with events is
                            // removed, so later regions only look up IDs that no earlier region
                            // returned events for.
                            for (int i = 0; i < orderIds.Count; )
                            {
                                var orderId = orderIds[i];

                                if (progress.Cancelled)
                                {
                                    break;
                                }

                                var recordProcessed = false;

                                do
                                {
                                    // Page size is 10 in sandbox and 100 otherwise.
                                    var response = _client.Finances.ListFinancialEventsByOrderId(orderId, Connection.UseSandbox ? 10 : 100, nextToken);

                                    nextToken = response.Payload?.NextToken;

                                    if (response.Payload?.FinancialEvents != null && response.Payload.FinancialEvents.Count() > 0)
                                    {
                                        ProcessFinancialEvents(response.Payload?.FinancialEvents, ref highestModifiedDate);
                                        recordProcessed = true;
                                    }
                                } while (!string.IsNullOrEmpty(nextToken) && !progress.Cancelled && !Connection.UseSandbox);

                                // Removing a found ID moves the next ID into slot i, so i only
                                // advances past IDs with no events. E.g. with [A, B] where only A
                                // has events, A is removed and B is then tried at index 0.
                                if (recordProcessed)
                                {
                                    numberOfRecords++;
                                    orderIds.Remove(orderId);
                                }
                                else
                                {
                                    i++;
                                }

                                // The percentage of validated IDs found so far, e.g. 3 found out
                                // of 4 gives 75. It is updated after every lookup, including
                                // lookups in later regions.
                                Parent.Progress.Update((int)((numberOfRecords / recordCount) * 100));
                            }
                        }
                        else
                        {
                            // Each region starts from the saved export date, so every region
                            // covers the whole range.
                            var downloadFrom = DownloadFrom.ToUniversalTime();
                            DateTime downloadToCurrentLoopEnd;

                            do
                            {
                                // The range is fetched in windows of at most 180 days, e.g. a
                                // 200-day range becomes a 180-day window and then a 20-day one.
                                downloadToCurrentLoopEnd = downloadTo > downloadFrom.AddDays(180) ? downloadFrom.AddDays(180) : downloadTo;

                                log.Debug($"Exporting {region} financial events from {downloadFrom} to {downloadToCurrentLoopEnd}", LogLevelEnum.Task);

                                do
                                {
                                    // Sandbox calls send no dates and a fixed token in place of
                                    // the real ones.
                                    var response = _client.Finances.ListFinancialEvents(Connection.UseSandbox ? 10 : 100, Connection.UseSandbox ? (DateTime?)null : downloadFrom, Connection.UseSandbox ? (DateTime?)null : downloadToCurrentLoopEnd, Connection.UseSandbox ? "jehgri34yo7jr9e8f984tr9i4o" : nextToken);

                                    ProcessFinancialEvents(response.Payload?.FinancialEvents, ref highestModifiedDate);

                                    nextToken = response.Payload?.NextToken;
                                } while (!string.IsNullOrEmpty(nextToken) && !progress.Cancelled && !Connection.UseSandbox);

                                // The next window starts where this one ended.
                                downloadFrom = downloadToCurrentLoopEnd;
                            } while (downloadToCurrentLoopEnd < downloadTo && !progress.Cancelled && !Connection.UseSandbox);
                        }
                    }

                    // Written once, after every region has been fetched, under the root name the
                    // subclass gives.
                    SerializeStreamHelper.Serialize(outputFileStream, Records, GetRootElementName());

                    // OutCount copies InCount as counted by the subclass.
                    OutCount = InCount;

                    if (!progress.Cancelled)
                    {
                        // Only a run that was not cancelled moves the rolling start date,
                        // converted back to local time.
                        DownloadFrom = highestModifiedDate.ToLocalTime();
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        LastResult = ResultCode.Cancelled;
                    }
                }

                result = OutputFile.ToTaskReturnFile();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            return result;
        }

        /// <summary>
        /// Finds the latest non-null posted date in the list that is later than the current value,
        /// then stores it plus one second so the next run starts just after it. E.g. a current
        /// value of 10:00:00 with dates 10:05:00 and 10:03:00 gives 10:05:01. A non-null list with
        /// no later dates still adds one second; a null list leaves the value unchanged.
        /// </summary>
        protected void UpdateWithHighestModifiedDate<FinanceType>(List<FinanceType> finances, Func<FinanceType, DateTime?> getPostedDate, ref DateTime highestModifiedDate)
        {
            if (finances != null)
            {
                // A ref parameter cannot be captured by the lambda, so a local copy is updated and
                // then written back.
                var workingHighestModifiedDate = highestModifiedDate;

                finances.ForEach(finance =>
                {
                    var postedDate = getPostedDate.Invoke(finance);

                    if (postedDate.HasValue && postedDate.Value > workingHighestModifiedDate)
                    {
                        workingHighestModifiedDate = postedDate.Value;
                    }
                });

                highestModifiedDate = workingHighestModifiedDate.AddSeconds(1);
            }
        }

        protected abstract string GetRootElementName();

        protected abstract void ProcessFinancialEvents(Model.Finances.FinancialEvents financialEvents, ref DateTime highestDate);

        #endregion Methods
    }
}
