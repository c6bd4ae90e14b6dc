/*
 * Pages through a StoreFeeder list endpoint and keeps date watermarks, so each run fetches only
 * records created or status-changed since the previous run. Initialise copies CreatedSince and
 * ModifiedSince into UTC fields and checks Page Size. Export then requests page after page, using
 * the filter built by GeneratePaginationQueryParameters. ProcessRecord, called by the base class
 * for each record, moves the fields forward to the latest dates seen, and Deinitialise writes them
 * back to the public properties. The subclass supplies each record's dates through GetCreatedAt
 * and GetModifiedAt.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.StoreFeeder.API.Model;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    public abstract class BaseStoreFeederPaginatedExportTask<TStoreFeederPaginatedResponse, TStoreFeederModel> : BaseStoreFeederExportTask<TStoreFeederModel>
        where TStoreFeederPaginatedResponse : BaseStoreFeederPaginatedResponse<TStoreFeederModel>, new()
    {
        /// <summary>
        /// UTC working copies of CreatedSince and ModifiedSince, set by Initialise and raised by
        /// ProcessRecord during the run.
        /// </summary>
        protected DateTime? _createdSince;
        protected DateTime? _modifiedSince;

        protected BaseStoreFeederPaginatedExportTask(string filename) : base(filename)
        { }

        #region Properties

        [DisplayName("Created Since")]
        [Description("You can set this to return orders that were created in StoreFeeder on or after the given date.")]
        [Category("Export Settings")]
        public DateTime CreatedSince { get; set; } = DateTime.Now.AddDays(-1);

        [DisplayName("Export Type")]
        [Description("Required. You can set this to return all orders, new orders on or after the given 'Created Since' date, or modified for orders where the status has changed on or after the given 'Status Modified Since' date")]
        [Category("Export Settings")]
        public ExportType ExportType { get; set; } = ExportType.Modified;

        [DisplayName("Page Size")]
        [Description("Required. You can set this to limit the number of records returned per page during the request.")]
        [Category("Export Settings")]
        public QuaberiaObject PageSize { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue, 100);

        [DisplayName("Status Modified Since")]
        [Description("When the 'Export Type' setting is set to modified, you can set this to return orders that have changed status in StoreFeeder on or after the given date.")]
        [Category("Export Settings")]
        public DateTime ModifiedSince { get; set; } = DateTime.Now.AddDays(-1);

        #endregion Properties

        protected virtual Dictionary<string, string> GeneratePaginationQueryParameters(int pageNo = 1)
        {
            Dictionary<string, string> queryParameters = GenerateQueryParameters();

            // The page size is added as given; Initialise has already checked that it parses as an
            // integer no greater than 100.
            queryParameters.Add("PageSize", PageSize);
            queryParameters.Add("Page", pageNo.ToString());

            if (ExportType != ExportType.All)
            {
                // New filters on order date using the created watermark; any other type except All
                // filters on last status change using the modified watermark.
                string key = ExportType == ExportType.New ? "OrderDateFrom" : "LastStatusChangeDateFrom";
                DateTime value = ExportType == ExportType.New ? _createdSince.Value : _modifiedSince.Value;

                // The value is already UTC, so the literal T and Z in the format give an ISO 8601
                // UTC timestamp to the second.
                queryParameters.Add(key, value.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture));
            }

            return queryParameters;
        }

        protected override void Deinitialise()
        {
            // Initialise never ran (e.g. the connection failed): the dates stay as they were.
            if (!_createdSince.HasValue)
            {
                return;
            }

            // Adding one second moves the next run's start past the newest record already
            // exported, as the filters match on or after the date. Example: a last status change
            // seen at 10:00:00 UTC becomes a ModifiedSince of 10:00:01 UTC, held in local time.
            this.CreatedSince = _createdSince.Value.AddSeconds(1).ToLocalTime();
            this.ModifiedSince = _modifiedSince.Value.AddSeconds(1).ToLocalTime();
        }

        protected override void Initialise()
        {
            _createdSince = this.CreatedSince.ToUniversalTime();
            _modifiedSince = this.ModifiedSince.ToUniversalTime();

            // The dates are captured before validation, so a rejected Page Size still leaves the
            // fields set for Deinitialise.
            if (!PageSize.HasValue)
            {
                throw new ArgumentException("The 'Page Size' value must be provided.");
            }

            if(!int.TryParse(PageSize, out int pageSize))
            {
                throw new ArgumentException("The 'Page Size' value must be set to an integer.");
            }

            if (pageSize > 100)
            {
                throw new ArgumentException("The 'Page Size' value must not exceed 100.");
            }
        }

        protected override List<TStoreFeederModel> Export()
        {
            List<TStoreFeederModel> allRecords = new List<TStoreFeederModel>();
            RestResponse<TStoreFeederPaginatedResponse> response = null;

            // Pages are 1-based: currentPage is incremented before the first request.
            int currentPage = 0;
            do
            {
                // Cancellation is checked before each request, and the records from pages already
                // fetched are returned.
                if(Parent.Progress.Cancelled)
                {
                    break;
                }

                currentPage++;

                RestRequest request = new RestRequest(Resource, Method.Get);

                Dictionary<string, string> queryParameters = GeneratePaginationQueryParameters(currentPage);

                foreach (KeyValuePair<string, string> queryParameter in queryParameters)
                {
                    request.AddQueryParameter(queryParameter.Key, queryParameter.Value);
                }

                try
                {
                    response = Client.Execute<TStoreFeederPaginatedResponse>(request);
                    allRecords.AddRange(response.Data.Records);
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (response?.Data != null && response.Data.TotalPages > 0)
                    {
                        // Example: after page 2 of 5, progress shows 40.
                        Parent.Progress.Update((int)(((float)currentPage / (float)response.Data.TotalPages) * 100));
                    }
                }
            }
            while (response != null && currentPage < response.Data.TotalPages);

            return allRecords;
        }

        protected abstract DateTime? GetCreatedAt(TStoreFeederModel record);
        protected abstract DateTime? GetModifiedAt(TStoreFeederModel record);

        protected override void ProcessRecord(TStoreFeederModel record)
        {
            DateTime? recordCreatedAt = GetCreatedAt(record);
            // A comparison with a null date is false, so a record without a date leaves the
            // watermark unchanged.
            if (_createdSince < recordCreatedAt)
            {
                // The watermark moves before the base class serialises the record, so it advances
                // even if that record then fails to serialise.
                _createdSince = recordCreatedAt;
            }

            DateTime? recordLastModified = GetModifiedAt(record);
            if (_modifiedSince < recordLastModified)
            {
                _modifiedSince = recordLastModified;
            }

            base.ProcessRecord(record);
        }
    }
}
